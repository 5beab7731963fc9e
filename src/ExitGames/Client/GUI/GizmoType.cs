namespace ExitGames.Client.GUI
{
    /// <summary>The shape GizmoTypeDrawer.Draw draws.</summary>
    public enum GizmoType
    {
        WireSphere,
        Sphere,
        WireCube,
        Cube
    }
}
