namespace AlraFen.Enums
{
    /// <summary>
    /// Numbered from 1; None is an explicit member, and 0 is not a named value.
    /// </summary>
    public enum AdTypeEnum
    {
        Slideshow = 1,
        Photos = 2,
        AddDevicePhoto = 3,
        PackingList = 4,
        None = 5
    }
}
