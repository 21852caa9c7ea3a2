using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Example.Inspector;

namespace Example
{
    /// <summary>
    /// The game's assets, made in code before the first scene, with blank art: the Vehicles
    /// database with each bus's prefab, the Travels databases, button templates and backgrounds.
    /// </summary>
    public class Assets
    {
        public Vehicles vehicles = ScriptableObject.CreateInstance<Vehicles>();
        public List<Travels> travels = new List<Travels>();
        public List<Sprite> backgrounds = new List<Sprite> { Blank("city"), Blank("road"), Blank("garage") };
        public GameObject fuelButton, travelButton;
        public Button colorButton, skinButton;

        public Assets()
        {
            vehicles.colors = new List<Colors>
            {
                new Colors { name = "Red", color = new Color(0.8f, 0.1f, 0.1f) },
                new Colors { name = "Blue", color = new Color(0.1f, 0.2f, 0.8f) },
                new Colors { name = "Yellow", color = new Color(0.9f, 0.8f, 0.1f) },
            };
            vehicles.bus = new List<Bus>
            {
                NewBus("Urbano", 20000, "Stripes", 300, "Sunset", 1200),
                NewBus("Rodoviario", 45000, "Eagle", 500, "Night", 900),
                NewBus("Articulado", 60000, "Tourist", 700, "Flames", 1500),
            };
            for (int i = 0; i < vehicles.bus.Count; i++) vehicles.bus[i].prefab = BusPrefab(i);

            travels.Add(NewTravels("Central", "Porto", 500, 50, "Serra", 800, 90));
            travels.Add(NewTravels("Norte", "Porto", 400, 40, "Lago", 650, 70));

            colorButton = Btn("color_Button", null);
            skinButton = Btn("skin_Button", null);

            fuelButton = Btn("fuel_Button", null).gameObject;
            BuyFuel buyFuel = fuelButton.AddComponent<BuyFuel>();
            buyFuel.percent = Label("percent_Text", fuelButton.transform);
            buyFuel.price = Label("price_Text", fuelButton.transform);

            travelButton = Btn("travel_Button", null).gameObject;
            ButtonTravel buttonTravel = travelButton.AddComponent<ButtonTravel>();
            buttonTravel.nameDestiny = Label("destiny_Text", travelButton.transform);
            buttonTravel.money = Label("pay_Text", travelButton.transform);
            buttonTravel.xp = Label("xp_Text", travelButton.transform);
        }

        static Bus NewBus(string name, int price, string skin1, int price1, string skin2, int price2)
        {
            Bus bus = new Bus { name = name, price = price, skin = new Material { name = name + " paint" } };
            foreach ((string skinName, int skinPrice) in new[] { (skin1, price1), (skin2, price2) })
            {
                Texture2D texture = new Texture2D(1, 1) { name = skinName };
                bus.skins.Add(new Bus.Skins { name = skinName, icon = Blank(skinName), skin = texture, price = skinPrice });
            }
            return bus;
        }

        static Travels NewTravels(string station, string to1, int money1, int xp1, string to2, int money2, int xp2)
        {
            Travels t = ScriptableObject.CreateInstance<Travels>();
            t.name = station;
            t.travels = new List<Viagens>
            {
                new Viagens { destiny = to1, money = money1, xp = xp1 },
                new Viagens { destiny = to2, money = money2, xp = xp2 },
            };
            return t;
        }

        static Light Lamp(string name, Transform bus, float x, float z)
        {
            GameObject go = Make(name, bus, x, 1, z);
            go.SetActive(false);
            return go.AddComponent<Light>();
        }

        GameObject BusPrefab(int index)
        {
            Bus entry = vehicles.bus[index];
            GameObject bus = new GameObject(entry.name);
            bus.tag = "Player";
            bus.AddComponent<BoxCollider>();
            Rigidbody rb = bus.AddComponent<Rigidbody>();
            BusBehaviour behaviour = bus.AddComponent<BusBehaviour>();
            CameraBehaviour camera = bus.AddComponent<CameraBehaviour>();
            BusLoad load = bus.AddComponent<BusLoad>();
            Transform t = bus.transform;

            string[] wheelNames = { "Wheel FL", "Wheel FR", "Wheel RL", "Wheel RR" };
            behaviour.wheels_Colliders = new List<WheelCollider>();
            behaviour.wheels_Transforms = new List<Transform>();
            for (int i = 0; i < 4; i++)
            {
                float x = i % 2 == 0 ? -1.1f : 1.1f, z = i < 2 ? 3 : -3;
                behaviour.wheels_Colliders.Add(Make(wheelNames[i], t, x, 0.5f, z).AddComponent<WheelCollider>());
                behaviour.wheels_Transforms.Add(Make(wheelNames[i] + " Mesh", t, x, 0.5f, z).transform);
            }

            Set(behaviour,
                "rb", rb, "centerOfMass", Make("Center Of Mass", t, 0, 0.8f).transform, "maxSpeed", 120f,
                "frontalLeftLight", Lamp("Light FL", t, -1, 5),
                "frontalRightLight", Lamp("Light FR", t, 1, 5),
                "rearLeftLight", Lamp("Light RL", t, -1, -5),
                "rearRightLight", Lamp("Light RR", t, 1, -5),
                "onEngine", Sound("Engine On Sound", t, 1.5f), "offEngine", Sound("Engine Off Sound", t, 1.2f),
                "brake", Sound("Brake Sound", t, 1), "brakeHand", Sound("Handbrake Sound", t, 0.6f),
                "engine", Sound("Engine Sound", t, 2, true, true), "engineSound", Curve(WrapMode.Default, 0, 0, 1, 1),
                "horn", Sound("Horn Sound", t, 1, true),
                "arrowFuel", Make("Fuel Needle", t, -0.5f, 1.8f, 4.5f).transform, "arrowFuel_MaxAngle", -135f,
                "panel", new Material { name = "panel" }, "light", new Material { name = "lights" },
                "emissionLoop", Curve(WrapMode.Loop, 0, 0, 0.5f, 1, 1, 0),
                "volante", Make("Steering Wheel", t, -0.6f, 1.6f, 4.6f).transform, "angleFactor", 0f, "volanteRot", 450f,
                "speedArrow", Make("Speed Needle", t, -0.7f, 1.8f, 4.5f).transform, "speedArrow_MaxAngle", -240f,
                "doorAnim", Make("Door", t, 1.2f, 1, 4).AddComponent<Animator>(), "doorSound", Sound("Door Sound", t, 1));
            Set(camera, "firstPos", Make("First Person View", t, -0.6f, 2.2f, 4).transform,
                "wheelPos", Make("Wheel View", t, 1.6f, 0.6f, 2).transform,
                "observationVision", Make("Observation View", t, 8, 4, 12).transform);
            Set(load, "vehicles", vehicles, "skinMaterial", entry.skin, "index", index);
            return bus;
        }
    }
}
