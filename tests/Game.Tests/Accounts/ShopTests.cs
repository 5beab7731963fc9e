using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Accounts
{
    public class ShopTests : AccountTest
    {
        static GameObject Node(GameObject parent, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(parent.transform);
            return g;
        }
        static T Child<T>(GameObject parent, string name) where T : Component => Node(parent, name).AddComponent<T>();
        static void Item(Tienda t, int id, int price)
        {
            var i = Child<TiendaItem>(t.gameObject, "Item" + id);
            Host.Set(i, "Padre", t); Host.Set(i, "ItemId", id); Host.Set(i, "Precio", price); Host.Set(i, "Accesorios", true);
            Host.Set(i, "PrecioInfo", Child<Text>(i.gameObject, "Precio"));
            Host.Set(i, "BotonCompra", Child<Button>(i.gameObject, "Comprar"));
        }

        /// <summary>The shop window as a prefab that TiendaPrefab puts under its Ruta; two accessories at 300 coins.</summary>
        static TiendaPrefab Shop(out GameObject salirWindow)
        {
            var prefab = Host.MakePrefab(() =>
            {
                var t = new GameObject("Tienda").AddComponent<Tienda>();
                var exito = Node(t.gameObject, "Exito");
                exito.SetActive(false);
                Host.Set(t, "CompradoExito", exito);
                Host.Set(t, "DineroInsuficiente", Node(t.gameObject, "Insuficiente"));
                foreach (var n in new[] { "DineroActual1", "DineroActual2", "DineroActual3" }) Host.Set(t, n, Child<Text>(t.gameObject, n));
                Item(t, 2, 300);
                Item(t, 3, 300);
                Child<SalirTienda>(t.gameObject, "Salir");
                return t.gameObject;
            });
            TiendaPrefab p = null;
            GameObject w = null;
            Host.Lay(() =>
            {
                p = new GameObject("Shop").AddComponent<TiendaPrefab>();
                Host.Set(p, "TiendaObj", prefab);
                Host.Set(p, "Ruta", Node(p.gameObject, "Ruta").transform);
                Host.Set(p, "VentanaSalirTienda", w = Window("Entrar"));
            });
            salirWindow = w;
            return p;
        }

        [Fact] // J35
        public void EnoughCoinsBuyAndSaveTheItemTooFewAreRefused()
        {
            var s = Registered();
            var shop = Shop(out var entrar);
            Host.Frame();
            var window = Host.Get<GameObject>(shop, "VentanaTienda");
            var items = window.GetComponentsInChildren<TiendaItem>();

            items[0].Comprar();
            items[1].Comprar();
            Assert.Equal(200, (int)s.Guardado.DatosNuevosa[0]);
            Assert.Equal("200", Host.Get<Text>(window.GetComponent<Tienda>(), "DineroActual1").text);
            Assert.False(Host.Get<Button>(items[0], "BotonCompra").interactable);
            Assert.True(Host.Get<Button>(items[1], "BotonCompra").interactable);
            Host.Frames(2);
            var d = Reload();
            Assert.Equal((200, true, false), (d.Coins[0], d.Accesorios[2], d.Accesorios[3]));

            window.GetComponentInChildren<SalirTienda>().Salir();
            Assert.True(entrar.activeSelf && !window.activeSelf);
            shop.ActivarTienda();
            Assert.True(window.activeSelf && !entrar.activeSelf);
        }

        [Fact]
        public void AnOwnedItemOpensGreyed()
        {
            var s = Registered();
            s.Guardado.MisDatos.Accesorios[3] = true;
            var items = Host.Get<GameObject>(Shop(out _), "VentanaTienda").GetComponentsInChildren<TiendaItem>();
            Host.Frame();
            Assert.True(Host.Get<Button>(items[0], "BotonCompra").interactable);
            Assert.False(Host.Get<Button>(items[1], "BotonCompra").interactable);
        }

        [Fact] // J37
        public void OnlyOwnedAccessoriesComplementsAndCharactersOpen()
        {
            var g = Chat();
            g.MisDatos = Menu2.Defaults();          // owns character 0 only
            g.MisDatos.Accesorios[1] = true;
            g.MisDatos.Complementos[1] = true;
            Button[] acc = { UI<Button>("a0"), UI<Button>("a1") }, per = { UI<Button>("p0"), UI<Button>("p1") }, com = new Button[2];
            Lay<AccesoriosSystem>(a => a.Botones.AddRange(acc));
            Lay<SelectorPersonajeInterno>(x => Host.Set(x, "listadoBoton", per));
            for (int i = 0; i < 2; i++)
            {
                int n = i;
                Lay<ButtonLoadSave>(x => { Host.Set(x, "Numerador", n); Host.Set(x, "Esto", com[n] = UI<Button>("c" + n)); });
            }
            Host.Frame();
            Assert.Equal(new[] { false, true, true, false, false, true },
                new[] { acc[0], acc[1], per[0], per[1], com[0], com[1] }.Select(b => b.interactable));
        }
    }
}
