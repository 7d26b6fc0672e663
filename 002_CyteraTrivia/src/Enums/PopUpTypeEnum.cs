/*
 * Pop-up kinds numbered from 1, so a default zero matches none.
 */
namespace CyteraTrivia.Enums
{
    public enum PopUpTypeEnum
    {
        GeneralOk = 1,
        YesNo = 2,
        AddUserDevicePhoto = 3,
        DeleteUserDevicePhoto = 4,
        OkCancelRememberDataCharges = 5
    }
}
