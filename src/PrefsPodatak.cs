/// <summary>
/// A serializable record that pairs a string key with an integer tip.
/// </summary>
[System.Serializable]
public class PrefsPodatak
{
    public string key;
    public int tip;

}
