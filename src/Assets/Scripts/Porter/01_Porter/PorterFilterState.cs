/// <summary>
/// Single-bit flags 1 through 512 that combine by OR; Idle, zero, means none set.
/// </summary>
[System.Flags]
public enum PorterFilterState
{
    Idle = 0,
    PickPorterFilter = 1,
    InGrinder = 2,
    GetCoffee = 4,
    PickTemper = 8,
    CompleteTemping = 16,
    InMachine = 32,
    OnEspresoButton = 64,
    FillEspreso = 128,
    CompleteMachine = 256,
    Seperate = 512,
}
