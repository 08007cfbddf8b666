/// <summary>
/// Asset bundle kinds; the preloaded ones index an array of 8 in AssetLoader. SOUND is the sound
/// bundle under the name SoundTools uses.
/// </summary>
public enum EAssetType
{
    EAssetType_Car = 0,
    EAssetType_Effect = 1,
    EAssetType_Role = 2,
    EAssetType_Sound = 3,
    EAssetType_Parts = 4,
    EAssetType_Txt = 5,
    EAssetType_Noticetex = 6,
    EAssetType_Item = 7,
    SOUND = EAssetType_Sound,
}
