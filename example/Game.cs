using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The Unity player's part: makes the assets, registers the scenes, loads scene 0, then runs
    /// the player's commands and the frame loop at 60 frames a second.
    /// </summary>
    public class Game
    {
        public const float FrameTime = 1f / 60;
        public const string Commands = "tap NAME, press NAME, release NAME, drag NAME DX, set NAME VALUE, swipe DX DY, pinch DY, key AXIS V, speed KMH, go NAME, leave, wait SECONDS, screen";
        public readonly Assets assets;
        /// <summary>Set once the game calls Application.Quit: the player is over.</summary>
        public bool quit;

        public Game()
        {
            Engine.Reset();
            Application.quitting += () => quit = true;
            assets = new Assets();
            new Scenes(assets);
            SceneManager.LoadScene(0);
        }

        /// <summary>Runs one command line and returns what it shows.</summary>
        public string Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string rest = line.Trim().Substring(words[0].Length).Trim();
            // As in Unity, every behaviour of the scene has had its Start before input reaches it.
            Engine.RunStarts();
            try
            {
                switch (words[0])
                {
                    case "tap": return Tap(rest);
                    case "press": return Pointer(rest, true, null);
                    case "release": return Pointer(rest, false, null);
                    case "drag": return Pointer(string.Join(" ", words, 1, words.Length - 2), true, Number(words[words.Length - 1]));
                    case "set": return SetValue(string.Join(" ", words, 1, words.Length - 2), words[words.Length - 1]);
                    case "swipe": return Touches(0, Number(words[1]), Number(words[2]));
                    case "pinch": return Touches(1, 0, Number(words[1]));
                    case "key": Input.SetAxis(words[1], Number(words[2])); return Step();
                    case "speed": return Speed(Number(words[1]));
                    case "go": return Go(rest);
                    case "leave": return Go(null);
                    case "wait":
                        for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--) Step();
                        return "";
                    case "screen": return Screen();
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                return "usage: " + Commands + "\n";
            }
            return "unknown command: " + words[0] + "\n";
        }

        static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
        static string N(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

        /// <summary>One frame; the bus moves with its velocity, standing in for the physics engine.</summary>
        public string Step()
        {
            BusBehaviour bus = UnityEngine.Object.FindObjectOfType<BusBehaviour>();
            if (bus != null) bus.transform.position += bus.GetComponent<Rigidbody>().velocity * (FrameTime * Time.timeScale);
            Engine.Frame(FrameTime);
            return "";
        }

        /// <summary>The active object called NAME, or the Nth of that name as NAME#N.</summary>
        public static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#'), n = 1;
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
            else n = 1;
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.name == name && --n == 0) return t.gameObject;
            return null;
        }

        /// <summary>Active, on the screen (panels are moved off it to hide), and not in a panel animated away.</summary>
        public static bool Visible(GameObject go)
        {
            if (!go.activeInHierarchy) return false;
            Vector3 p = go.transform.position;
            if (go.transform is RectTransform && (Math.Abs(p.x) > 640 || Math.Abs(p.y) > 360)) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                Animator a = t.GetComponent<Animator>();
                if (a != null && t is RectTransform && !a.GetBool("Show")) return false;
            }
            return true;
        }

        string Tap(string name)
        {
            GameObject go = Find(name);
            Button button = go == null ? null : go.GetComponent<Button>();
            if (button == null) return "no button " + name + " here\n";
            if (!Visible(go) || !button.interactable) return name + " can't be pressed\n";
            Engine.Deliver(button.onClick.Invoke);
            return Step();
        }

        string Pointer(string name, bool down, float? drag)
        {
            GameObject go = Find(name);
            if (go == null || !Visible(go)) return "no " + name + " on the screen\n";
            PointerEventData data = new PointerEventData { delta = new Vector2(drag ?? 0, 0) };
            Engine.Deliver(() =>
            {
                if (down && go.GetComponent<IPointerDownHandler>() != null) go.GetComponent<IPointerDownHandler>().OnPointerDown(data);
                if (!down && go.GetComponent<IPointerUpHandler>() != null) go.GetComponent<IPointerUpHandler>().OnPointerUp(data);
                if (drag.HasValue && go.GetComponent<IDragHandler>() != null) go.GetComponent<IDragHandler>().OnDrag(data);
            });
            return Step();
        }

        string SetValue(string name, string value)
        {
            GameObject go = Find(name);
            if (go == null || !Visible(go)) return "no " + name + " on the screen\n";
            float number = Number(value);
            if (go.GetComponent<Dropdown>() != null) Engine.Deliver(() => go.GetComponent<Dropdown>().value = (int)number);
            else if (go.GetComponent<Slider>() != null) Engine.Deliver(() => go.GetComponent<Slider>().value = number);
            else return name + " is no dropdown or slider\n";
            return Step();
        }

        /// <summary>Finger 0 (a swipe) or finger 1 beside a still finger 0 (a pinch) moves by DX, DY over ten frames.</summary>
        string Touches(int finger, float dx, float dy)
        {
            Vector2 start = new Vector2(640, 360), delta = new Vector2(dx / 10, dy / 10);
            Touch still = new Touch { position = new Vector2(400, 360), phase = TouchPhase.Stationary };
            for (int i = 0; i <= 11; i++)
            {
                Touch moving = new Touch
                {
                    position = new Vector2(start.x + delta.x * Math.Min(i, 10), start.y + delta.y * Math.Min(i, 10)),
                    deltaPosition = i == 0 || i == 11 ? Vector2.zero : delta,
                    phase = i == 0 ? TouchPhase.Began : i == 11 ? TouchPhase.Ended : TouchPhase.Moved,
                };
                Input.touches = finger == 0 ? new[] { moving } : new[] { still, moving };
                Step();
            }
            Input.touches = new Touch[0];
            return Step();
        }

        string Speed(float kmh)
        {
            BusBehaviour bus = UnityEngine.Object.FindObjectOfType<BusBehaviour>();
            if (bus == null) return "no bus to drive here\n";
            bus.GetComponent<Rigidbody>().velocity = bus.transform.forward * (kmh / 3.6f);
            return Step();
        }

        string Go(string name)
        {
            BusBehaviour bus = UnityEngine.Object.FindObjectOfType<BusBehaviour>();
            if (bus == null) return "no bus to drive here\n";
            Collider busCollider = bus.GetComponent<Collider>();
            Engine.Leave(busCollider);
            if (name != null)
            {
                GameObject place = Find(name);
                Collider trigger = place == null ? null : place.GetComponent<Collider>();
                if (trigger == null || !trigger.isTrigger) return "no place " + name + " to drive into\n";
                bus.transform.position = place.transform.position;
                Engine.Enter(busCollider, trigger);
            }
            return Step();
        }

        /// <summary>The active scene, the visible UI and what the cameras show of the bus.</summary>
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
            Dictionary<string, int> count = new Dictionary<string, int>(), seen = new Dictionary<string, int>();
            Transform[] all = UnityEngine.Object.FindObjectsOfType<Transform>();
            foreach (Transform t in all) count[t.name] = count.TryGetValue(t.name, out int c) ? c + 1 : 1;
            foreach (Transform t in all)
            {
                seen[t.name] = seen.TryGetValue(t.name, out int s) ? s + 1 : 1;
                if (!(t is RectTransform) || !Visible(t.gameObject)) continue;
                string name = count[t.name] > 1 ? t.name + "#" + seen[t.name] : t.name;
                Text text = t.GetComponent<Text>();
                Button button = t.GetComponent<Button>();
                Dropdown dropdown = t.GetComponent<Dropdown>();
                Slider slider = t.GetComponent<Slider>();
                if (text != null && text.text != "") sb.Append("  " + name + ": " + text.text + "\n");
                if (button != null)
                    sb.Append("  [" + name + "] " + (button.interactable ? "can press" : "can't press")
                        + (button.image.sprite != null ? ", shows " + button.image.sprite.name : "") + "\n");
                if (button == null && t.GetComponent<IPointerDownHandler>() != null) sb.Append("  (" + name + ") press and release\n");
                Image image = t.GetComponent<Image>();
                if (image != null && button == null)
                    sb.Append("  " + name + ": image" + (image.sprite != null ? " " + image.sprite.name : "") + ", turned " + N(t.localEulerAngles.z)
                        + (t.GetComponent<CanvasGroup>() != null ? ", alpha " + N(t.GetComponent<CanvasGroup>().alpha) : "") + "\n");
                if (dropdown != null)
                    sb.Append("  " + name + ": " + dropdown.options[dropdown.value].text + " (option " + dropdown.value + " of " + dropdown.options.Count + ")\n");
                if (slider != null) sb.Append("  " + name + ": " + N(slider.value) + "\n");
            }
            BusBehaviour bus = UnityEngine.Object.FindObjectOfType<BusBehaviour>();
            if (bus != null) sb.Append(World(bus));
            return sb.ToString();
        }

        static string World(BusBehaviour bus)
        {
            StringBuilder sb = new StringBuilder();
            Material paint = (Material)Inspector.Get(bus.GetComponent<BusLoad>(), "skinMaterial");
            sb.Append("bus: " + bus.name + " at " + bus.transform.position + " heading " + N(bus.transform.eulerAngles.y)
                + ", paint " + paint.color + (paint.mainTexture != null ? " skin " + paint.mainTexture.name : "") + "\n");
            Transform cam = Camera.main.transform;
            Controllers c = UnityEngine.Object.FindObjectOfType<Controllers>();
            sb.Append("  camera " + (c != null ? c.indexCam + " " : "") + "at " + cam.position + " turned " + cam.eulerAngles + "\n");
            if (c == null || !bus.enabled) return sb.ToString();
            Material lights = (Material)Inspector.Get(bus, "light");
            List<string> playing = new List<string>();
            foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>())
                if (a.isPlaying && a.transform.parent == bus.transform) playing.Add(a.name);
            sb.Append("  engine " + (c.isTurn ? "on" : "off") + ", handbrake " + (c.isBrakeHand ? "on" : "off")
                + ", brake " + (c.isBrake ? "on" : "off") + ", lights " + (c.light ? "on" : "off")
                + ", door " + (bus.doorValue ? "open" : "closed") + ", gear " + (c.marcha == 0 ? "forward" : "reverse")
                + ", throttle " + N(c.vertical) + ", steering " + N(c.horizontal) + ", fuel " + N(c.fuel) + "\n");
            sb.Append("  wheels: steer " + N(bus.wheels_Colliders[0].steerAngle) + ", motor " + N(bus.wheels_Colliders[2].motorTorque)
                + ", brake " + N(bus.wheels_Colliders[2].brakeTorque) + "; needles: speed " + N(((Transform)Inspector.Get(bus, "speedArrow")).localEulerAngles.z)
                + ", fuel " + N(((Transform)Inspector.Get(bus, "arrowFuel")).localEulerAngles.z) + "\n");
            sb.Append("  signals: left " + N(lights.GetFloat("_SignalingLeftForce")) + ", right " + N(lights.GetFloat("_SignalingRightForce"))
                + ", brake light " + N(lights.GetFloat("_SignalingBrakeForce")) + ", headlights " + N(lights.GetFloat("_LanternForce")) + "\n");
            AudioSource hum = (AudioSource)Inspector.Get(bus, "engine");
            sb.Append("  sounds: " + (playing.Count > 0 ? string.Join(", ", playing) : "none") + "; engine hum volume " + N(hum.volume) + ", pitch " + N(hum.pitch) + "\n");
            Camera map = GameObject.Find("miniMap_Camera").GetComponent<Camera>();
            sb.Append("  minimap at " + map.transform.position + " size " + N(map.orthographicSize) + ", arrow heading "
                + N(GameObject.Find("arrowPlayer").transform.eulerAngles.y) + "; time x" + N(Time.timeScale)
                + ", volume " + N(AudioListener.volume) + (AudioListener.pause ? ", sound paused" : "") + "\n");
            List<string> icons = new List<string>();
            foreach (FloatingIcon icon in UnityEngine.Object.FindObjectsOfType<FloatingIcon>()) icons.Add(icon.name + " " + N(icon.transform.position.y));
            sb.Append("  icons at height: " + string.Join(", ", icons) + "\n");
            return sb.ToString();
        }
    }
}
