public enum SharkActionType
{
    Swim,
    Attack_Boat,
    Attack_Fish,
}
