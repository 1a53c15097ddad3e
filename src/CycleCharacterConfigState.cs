/// <summary>
/// Progress values for one character's entry within a gameplay cycle.
/// </summary>
public enum CycleCharacterConfigState
{
    NotCompleted,
    Completed,
    PaidMoveOutFromStore,
    JustCompleted,
    ExitWithoutFinish
}
