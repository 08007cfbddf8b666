/// <summary>
/// Window grade: main windows survive close-all, mainpop windows remember the window before them.
/// </summary>
public enum UIViewGrade
{
    secondary,
    mainpop,
    main,
    tips,
}
