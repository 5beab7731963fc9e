namespace UnityEngine.UI.Menu
{
    /// <summary>
    /// The seat of a ring menu. Its place and turn on the ring are set first and put on the cell
    /// when it arrives, or when ResetPosition/ResetRotation is called.
    /// </summary>
    public class Seat_Ring : Seat
    {
        private Vector2 m_Position;
        private Quaternion m_Rotation = Quaternion.identity;

        public void SetPosition(Vector2 position) { m_Position = position; }
        public void SetRotation(Quaternion rotation) { m_Rotation = rotation; }

        public void ResetPosition()
        {
            if (m_Cell != null) m_Cell.SetPosition(m_Position);
        }

        public void ResetRotation()
        {
            if (m_Cell != null) m_Cell.transform.localRotation = m_Rotation;
        }

        public override void PutCell(ICell cell)
        {
            base.PutCell(cell);
            ResetPosition();
            ResetRotation();
        }
    }
}
