/*
 * Single-method contract whose Get returns the base address as a string.
 */
namespace AlraFen.Interfaces
{
    public interface IBaseUrl
    { 
        string Get(); 
    }
}
