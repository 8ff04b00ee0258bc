// Stand-in for the Unity player: runs the frames, takes keyboard and mouse as typed commands and
// draws the screen as text.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the game from console lines: Main points PlayerPrefs at a text file, boots the engine and
/// reads commands until quit or end of input, saving prefs on exit. A command runs 20 ms frames
/// paced to the wall clock, presses a key, clicks or slides a named visible object, sets the
/// throttle and steering axes, or prints the screen as indented text with car, audio, camera,
/// minimap and achievement lines. Visibility follows active flags and CanvasGroup alpha up the
/// parent chain, unlike Unity, where an alpha-0 CanvasGroup still takes clicks while it blocks
/// raycasts.
/// </summary>
public static class Player
{
    static string[] mixerParameters = { "masterVolume", "musicVolume", "soundVolume", "engineVolume" };

    public static void Main()
    {
        PlayerPrefs.file = "PlayerPrefs.txt";
        Engine.Boot();
        Console.WriteLine("Commands: wait SECONDS | click NAME | key KEYCODE | slide NAME VALUE | drive THROTTLE STEER | show | quit");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            if (!Command(words)) Console.WriteLine("? " + line);
        }
        PlayerPrefs.Save();
    }

    static bool Command(string[] words)
    {
        string name = string.Join(" ", words.Skip(1));
        float value = 0;
        bool number = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        switch (words[0])
        {
            case "wait": return number && Wait(value);
            case "click": return Click(name);
            case "key":
                KeyCode key;
                return Enum.TryParse(name, true, out key) && Key(key);
            case "slide": return number && Slide(string.Join(" ", words.Skip(1).Take(words.Length - 2)), value);
            case "drive":
                float throttle;
                if (words.Length != 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out throttle)) return false;
                Drive(throttle, value);
                return true;
            case "show":
                Console.Write(Show());
                return true;
        }
        return false;
    }

    /// <summary>
    /// Frames paced to the wall clock, so the real-time race timer agrees with them.
    /// </summary>
    static bool Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int frame = 1; frame <= Math.Round(seconds / 0.02f) && !Engine.quit; frame++)
        {
            Engine.Frame();
            int ahead = frame * 20 - (int)clock.ElapsedMilliseconds;
            if (ahead > 0) Thread.Sleep(ahead);
        }
        return true;
    }

    /// <summary>
    /// Clicks the visible object of that name (NAME#2: the second so named): its Button and its
    /// IPointerClickHandlers, in component order.
    /// </summary>
    public static bool Click(string name)
    {
        int index, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
        else index = 1;
        GameObject target = Visible().Where(g => g.name == name && (g.GetComponent<Button>() != null || g.GetComponent<IPointerClickHandler>() != null))
            .Skip(index - 1).FirstOrDefault();
        if (target == null) return false;
        foreach (Component c in target.components.ToList())
        {
            try
            {
                // onClick is invoked directly, so unlike a Unity pointer click it fires even when
                // the Button is not interactable.
                if (c is Button) ((Button)c).onClick.Invoke();
                if (c is IPointerClickHandler) ((IPointerClickHandler)c).OnPointerClick(new PointerEventData());
            }
            catch (Exception e) { Engine.Error(e); }
        }
        Engine.Frame();
        return true;
    }

    public static bool Key(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
        return true;
    }

    public static bool Slide(string name, float value)
    {
        GameObject target = Visible().FirstOrDefault(g => g.name == name && g.GetComponent<Slider>() != null);
        if (target == null) return false;
        try { target.GetComponent<Slider>().value = value; }
        catch (Exception e) { Engine.Error(e); }
        Engine.Frame();
        return true;
    }

    public static void Drive(float throttle, float steer)
    {
        Input.SetAxis("Vertical", throttle);
        Input.SetAxis("Horizontal", steer);
    }

    /// <summary>
    /// Each visible object with something to see, indented by depth, then the car, music, mixer,
    /// menu camera, minimap, sounds and Steam.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("== " + Engine.sceneName + " ==\n");
        foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null)) Draw(root, 0, screen);
        RCC_SceneManager cars = UnityEngine.Object.FindObjectOfType<RCC_SceneManager>();
        if (cars != null && cars.activePlayerVehicle != null)
        {
            bool miles = RCC_Settings.Instance.units == RCC_Settings.Units.MPH;
            screen.AppendFormat("speed: {0:F0} {1}\n", cars.activePlayerVehicle.speed * (miles ? 0.621371f : 1), miles ? "mph" : "km/h");
        }
        AudioManager audio = UnityEngine.Object.FindObjectOfType<AudioManager>();
        if (audio != null)
        {
            AudioSource music = audio.GetComponent<AudioSource>();
            screen.Append("music: " + (music.isPlaying ? music.clip.name : "none") + "\n");
            screen.Append("mixer:");
            foreach (string parameter in mixerParameters)
            {
                float volume;
                if (audio.masterMixer.audioMixer.GetFloat(parameter, out volume)) screen.AppendFormat(" {0} {1:F1} dB", parameter, volume);
            }
            screen.Append("\n");
        }
        CinemachineTrackedDolly dolly = UnityEngine.Object.FindObjectOfType<CinemachineTrackedDolly>();
        if (dolly != null) screen.AppendFormat("menu camera path position: {0:F2}\n", dolly.m_PathPosition);
        MiniMapCamera minimap = UnityEngine.Object.FindObjectOfType<MiniMapCamera>();
        MiniMapManager markers = UnityEngine.Object.FindObjectOfType<MiniMapManager>();
        if (minimap != null && markers != null)
            screen.AppendFormat(CultureInfo.InvariantCulture, "minimap: size {0:F0}, over {1:F1}, {2:F1}, markers {3} player, {4} enemy\n", minimap._camera.orthographicSize,
                minimap.transform.position.x, minimap.transform.position.z, UnderCars(markers.PlayerCarIndicator), UnderCars(markers.enemyCarIndicator));
        SoundsManager sounds = UnityEngine.Object.FindObjectOfType<SoundsManager>();
        if (sounds != null)
        {
            string[] playing = new[] { sounds.GetComponent<AudioSource>(), sounds.finishSource }.Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();
            if (playing.Length > 0) screen.Append("sound: " + string.Join(", ", playing) + "\n");
        }
        screen.Append("achievements: " + string.Join(", ", Steamworks.SteamUserStats.StoredAchievements) + "\n");
        return screen.ToString();
    }

    static int UnderCars(GameObject marker)
    {
        return Engine.SceneObjects().Count(g => g.name == marker.name + "(Clone)" && g.transform.parent != null
            && g.transform.parent.GetComponent<RCC_CarControllerV3>() != null);
    }

    static void Draw(GameObject g, int depth, StringBuilder screen)
    {
        if (!Shown(g)) return;
        string parts = string.Concat(g.components.Select(Describe));
        if (parts.Length > 0) screen.Append(new string(' ', depth * 2) + g.name + ":" + parts + "\n");
        foreach (Transform child in g.transform.children) Draw(child.gameObject, depth + 1, screen);
    }

    static string Describe(Component c)
    {
        if (c is Text) return " \"" + ((Text)c).text + "\"";
        if (c is Button) return " [button]";
        if (c is Slider) return string.Format(CultureInfo.InvariantCulture, " slider {0:F2}", ((Slider)c).value);
        if (c is Image) return ((Image)c).fillAmount < 1 ? string.Format(CultureInfo.InvariantCulture, " image fill {0:F2}", ((Image)c).fillAmount) : " image";
        if (c is MeshRenderer && ((MeshRenderer)c).sharedMaterial != null) return " colour " + ((MeshRenderer)c).sharedMaterial.GetColor("_Color");
        return "";
    }

    static bool Shown(GameObject g)
    {
        CanvasGroup group = g.GetComponent<CanvasGroup>();
        return g.activeSelf && (group == null || group.alpha > 0);
    }

    /// <summary>
    /// What a person sees: active, and no CanvasGroup at alpha 0 above it.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<GameObject> Visible()
    {
        return Engine.SceneObjects().Where(g => g.activeInHierarchy && Ancestors(g).All(Shown));
    }

    static System.Collections.Generic.IEnumerable<GameObject> Ancestors(GameObject g)
    {
        for (Transform t = g.transform; t != null; t = t.parent) yield return t.gameObject;
    }
}
