public enum ResolutionType
{
    little,
    mid,
    big,
}
