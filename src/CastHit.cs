/// <summary>
/// Value type holding one hit's index, distance and name.
/// </summary>
internal struct casthit
{
    public int index;
    public float distance;
    public string name;
}
