/// <summary>
/// Reads the "Effect" table; GetItemCount counts only rows whose ResourceName is neither null nor
/// empty, so three rows with one blank name give 2.
/// </summary>
public class EffectDataManager : TableManager<EffectData, EffectDataManager>
{
    public override string TableName()
    {
        return "Effect";
    }

    public int GetItemCount()
    {
        EffectData[] allEffects =GetAllItem();
        var i = 0;
        for (int j = 0; j < allEffects.Length; j++)
        {
            if(allEffects[j].ResourceName==null || allEffects[j].ResourceName==string.Empty)
                continue;

            i++;
        }

        return i;
    }

}
