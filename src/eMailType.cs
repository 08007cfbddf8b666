/// <summary>
/// Kinds of mail attachments (numbered as eRewardType).
/// </summary>
public enum eMailType
{
    eMail_Type_Gold = 1,
    eMail_Type_Diamond = 2,
    eMail_Type_Material = 3,
    eMail_Type_Meridians = 4,
    eMail_Type_Fitting = 5,
    eMail_Type_BumperCar = 6,
}
