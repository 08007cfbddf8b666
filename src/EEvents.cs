/// <summary>
/// Dispatcher keys, used by name.
/// </summary>
public enum EEvents
{
    /// <summary>
    /// The names join a view name and one of its buttons with an underscore, the same form as the
    /// string keys the views dispatch, such as "UISelectMatchView_Btn_personal".
    /// </summary>
    UIEntertainmentModeView_mode1v1Btn,
    UIEntertainmentModeView_mode2v2Btn,
    UIEntertainmentModeView_mode3v3Btn,
    UIEntertainmentModeView_switchoverBtn,
    UIEntertainmentModeView_beganBtn,
    UIEntertainmentModeView_refuseBtn,
    UIEntertainmentModeView_acceptBtn,
    UIPromptboxView_Btn_ExitGame,
    UIPromptboxView_Btn_NoExitGame,
    UIPromptboxView_Btn_ExitBureau,
    UIPromptboxView_Btn_NoExitBureau,
    UIFirstChargeView_promptlygobtn,
    UIFirstChargeView_receiveawardbtn,
}
