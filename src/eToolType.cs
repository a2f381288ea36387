/// <summary>
/// The tools a RepairCondition can ask for; Nothing, the default, asks for none.
/// </summary>
public enum eToolType
{
    Nothing,
    PressureValve,
    Tape,
    Axe,
    TentacleRepellant,
    WD41
}
