namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The seat of a grid menu, whose cells are placed by the logistics.
    /// </summary>
    public class Seat : ISeat
    {
    }
}
