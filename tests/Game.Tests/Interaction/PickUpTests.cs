using HellTap.InteractionKit;
using UnityEngine;
using Xunit;

namespace Game.Tests.Interaction
{
    // J60: pick up and drop.
    public class PickUpTests : InteractionTest
    {
        [Fact]
        public void AgarrarHoldsTheObjectAtTheCarriersHandAndTheDropButtonDropsIt()
        {
            var me = SpawnPlayer(p => Part<Transform>("Mano", p.transform).localPosition = new Vector3(0.5f, 1, 0.5f));
            var items = me.AddComponent<AgarrarItems>();
            items.Ruta = me.transform.Find("Mano");
            var button = new GameObject("Soltar"); button.SetActive(false);
            var ui = Part<AgarrarUi>("Boton Soltar"); ui.BotonUI = button;
            var floor = Part<BoxCollider>("Suelo"); floor.transform.position = new Vector3(0, -1, 0); floor.size = new Vector3(20, 1, 20);
            var ball = Lay<ObjetoIteractable>(o => { o.gameObject.AddComponent<PhotonView>(); o.gameObject.AddComponent<BoxCollider>(); o.gameObject.AddComponent<Rigidbody>(); Part<Interact>("Interact", o.transform); }, "Pelota");
            ball.transform.position = new Vector3(3, 0, 0);
            var body = ball.GetComponent<Rigidbody>();
            Host.Frames(2);

            ball.Agarrar();
            Assert.True(button.activeSelf);
            // The ball follows the hand's local offset (0.5, 1, 0.5): with the carrier at (2, 0,
            // 5) it sits at (2.5, 1, 5.5).
            me.transform.position = new Vector3(2, 0, 5);
            Host.Frames(2);
            Assert.Equal(new Vector3(2.5f, 1, 5.5f), ball.transform.position);
            // While held, the ball is kinematic, its collider is a trigger and Interact variable 0
            // is 1.
            Assert.True(body.isKinematic);
            Assert.True(ball.GetComponent<BoxCollider>().isTrigger);
            Assert.Equal(1, ball.GetComponentInChildren<Interact>().localIntVariables[0]);
            Assert.Same(ball.gameObject, items.CacheObjeto);

            ui.Soltar();
            Assert.False(button.activeSelf);
            // Once dropped, the 1 m ball lands on a floor whose top is at y = -0.5, so its centre
            // settles at y = 0.
            Host.Frames(60);
            Assert.False(body.isKinematic);
            Assert.Equal(0, ball.GetComponentInChildren<Interact>().localIntVariables[0]);
            Assert.Equal(0f, ball.transform.position.y, 3);
            Assert.Null(items.CacheObjeto);
        }
    }
}
