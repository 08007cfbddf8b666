/// <summary>
/// Fitting slot kind, the fitting table's type.
/// </summary>
public enum PartsType
{
}
