/// <summary>
/// Two distinct byte constants, 1 and 2, shared as event identifiers.
/// </summary>
public class EventID
{
    public const byte LoadSyncLevel = 1;
    public const byte PlayerJoinPre = 2;
}
