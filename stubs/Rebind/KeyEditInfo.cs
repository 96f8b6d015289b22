// Stand-in for the key-rebinding package (KeyEditInfo): which action and which of its keys is being rebound.
public class KeyEditInfo
{
    public bool editing;
    public string actionName;
    public int listIndex;

    public KeyEditInfo()
    {
    }

    public KeyEditInfo(string actionName, int listIndex)
    {
        this.actionName = actionName;
        this.listIndex = listIndex;
    }
}
