using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;
using Welrotec.Core.Window;

/// <summary>
/// Stands for the Unity scene and prefabs, which are not written: the Stage with its page prefabs,
/// the Font, Tip and Popup prefabs, the SoundManage and the ad object. Each public link is filled
/// as the editor would, with a child named after its field; *_link fields and the title and message
/// arrays point at prefabs. The art is a blank placeholder.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Builds the scene anew; locked opens the lock page first instead of the menu.
    /// </summary>
    public static Stage Load(bool locked = false)
    {
        Engine.Reset();
        Build<SoundManage>("SoundManage", null).gameObject.AddComponent<AudioSource>();
        Stage stage = Build<Stage>("Stage", null);
        stage.StartPage = locked ? GameConfig.LOCK_INDEX : GameConfig.MENU_INDEX;

        MainPage main = Prefab<MainPage>("MainPage", "MenuButton 50 60;SoundBtn 430 60;SoundX 430 60;ScoreNum 240 60;MinNum 200 170;SecNum 260 170;TimerObject 60 170;MaskBackGround 6 220");
        main.Candy_link = Prefab<Candy>("Candy", "");
        main.Candy_link.candyBg_link = Prefab<DisplayObject>("shadow", "");
        main.Candy_link.candys_link = Enumerable.Range(1, GameConfig.CNADYTYPE).Select(kind => Prefab<DisplayObject>("candy" + kind, "")).ToArray();
        main.PauseWin_link = Prefab<PauseWin>("PauseWin", "PauseWin 240 400;Resume 0 -80;ResumeTxt 0 -80;Menu 0 0;MenuTxt 0 0;Replay 0 80;ReplayTxt 0 80");
        main.TimeUp_link = Prefab<TimeUp>("TimeUp", "TimeUp 240 400;Replay 0 40;ReplayTxt 0 40");
        main.PopScoreStyle_link = Prefab<PopScoreStyle>("PopScoreStyle", "");

        Popup popup = Prefab<Popup>("Popup", "Popup 240 400");
        popup.gameObject.AddComponent<BoxCollider2D>();
        popup.wintop_link = Prefab<wintop>("wintop", "");
        popup.wintop_link.title = Art("title_rate", "title_game");
        popup.wintopMess_link = Prefab<wintopMess>("wintopMess", "");
        popup.wintopMess_link.message = Art("message_rate");
        popup.wincenterbutton_link = Prefab<wincenterbutton>("wincenterbutton", "ButtonBG 110 17");
        popup.wincenterbutton_link.title = Art("rate", "download");
        popup.winButtomButton_link = Prefab<winButtomButton>("winButtomButton", "ButtonBG 110 20");
        popup.winButtomButton_link.title = Art("close");
        popup.winImageload_link = Prefab<winImageload>("winImageload", "Images 110 40");

        stage.pages = new PageInterface[]
        {
            Prefab<MenuPage>("MenuPage", "Icon 240 200;PlayButton 240 430;PlayTxt 240 430;MoreButton 240 530;MoreTxt 240 530;HighButton 240 630;HighTxt 240 630;SoundBtn 60 740;SoundX 60 740;RankBtn 240 740;FeedBackBtn 420 740"),
            main,
            Prefab<HighPage>("HighPage", "HighTxt 240 250;ScoreNum 240 350;BackButton 240 600;BackTxt 240 600"),
            Prefab<LockPage>("LockPage", "DownButtom 240 450;MoreButtom 240 550;FeedBackBtn 420 740"),
        };
        stage.prefabs = new DisplayObject[] { Prefab<ImageText>("Font", ""), Prefab<Tip>("Tip", "Tip 240 400"), popup };
        return stage;
    }

    private static T Prefab<T>(string name, string layout) where T : Component
    {
        T prefab = Engine.Asset(Build<T>(name, null));
        foreach (string[] place in layout.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(item => item.Split(' ')))
        {
            Transform target = place[0] == name ? prefab.transform : Child(prefab.transform, place[0]);
            target.localPosition = new Vector3(int.Parse(place[1]) / 100f, -int.Parse(place[2]) / 100f);
        }
        return prefab;
    }

    private static Transform Child(Transform parent, string name)
    {
        foreach (Transform child in parent)
            if (child.name == name) return child;
        throw new ArgumentException("no child " + name + " under " + parent.name);
    }

    /// <summary>
    /// A component on a new object, with its links filled: a clip or a placeholder child for each
    /// public field the editor shows, other than prefab links and arrays.
    /// </summary>
    private static T Build<T>(string name, Transform parent) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        T component = (T)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(typeof(T)).Invoke(go, null);
        if (component is SimpleButton) go.AddComponent<BoxCollider2D>();
        if (component is DisplayObject) go.AddComponent<MeshRenderer>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (field.GetValue(component) != null || field.Name.EndsWith("_link") || field.IsDefined(typeof(HideInInspector))) continue;
            if (field.FieldType == typeof(AudioClip)) field.SetValue(component, new AudioClip { name = field.Name });
            else if (field.FieldType == typeof(GameObject)) field.SetValue(component, Placeholder(field.Name, go.transform));
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(component, typeof(Scene).GetMethod("Build", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(field.FieldType).Invoke(null, new object[] { field.Name, go.transform }));
        }
        return component;
    }

    private static GameObject Placeholder(string name, Transform parent)
    {
        GameObject art = new GameObject(name);
        art.transform.SetParent(parent, false);
        art.AddComponent<MeshRenderer>();
        return art;
    }

    /// <summary>
    /// Blank placeholder art, as prefabs.
    /// </summary>
    private static GameObject[] Art(params string[] names)
    {
        return names.Select(name => Engine.Asset(Placeholder(name, null))).ToArray();
    }
}
