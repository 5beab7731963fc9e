using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    public class PruebaTests : EngineTest
    {
        [Fact] // Prueba logs the size of a byte and the bytes its ten flags take as bits
        public void PruebaLogsTheByteAndPackedBitSizes()
        {
            Lay<Prueba>(p => p.Listado = new bool[10]);
            Host.Frame();
            Assert.Equal(new[] { "1", "2" }, Host.Log.TakeLast(2));
        }
    }
}
