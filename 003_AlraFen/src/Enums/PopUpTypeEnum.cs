/*
 * Popup dialog kinds numbered 1 to 5, with no zero member.
 */
namespace AlraFen.Enums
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
