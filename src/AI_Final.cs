/// <summary>
/// The skill side of an AI car this client drives (CarAIOperation steers it): while the battle
/// runs and the car lives, it fires its normal and special skills whenever their cooldowns allow.
/// </summary>
public class AI_Final
{
    private CarEventLogic m_CarEventLogic;

    public AI_Final(CarEventLogic carEventLogic)
    {
        m_CarEventLogic = carEventLogic;
    }

    public void Update()
    {
        if (m_CarEventLogic.m_CarDeath || !CoreGame.Instance.GameLogicInstance.bGameBegin)
            return;
        m_CarEventLogic.OnReleaseNormalSkill();
        m_CarEventLogic.OnReleaseSkill();
    }
}
