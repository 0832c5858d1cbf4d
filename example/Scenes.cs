// The game's scenes, as Unity would load them: the objects that the scripts find or reference,
// with their fields set as the inspector would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Title", Title);
        Engine.AddScene("StageSelect", () => { Add<BackKey>(new GameObject("BackKey")); Add<ZucksAdStartShowBanner>(new GameObject("ZucksAdStartShowBanner")); });
        Engine.AddScene("OP", () => { Add<BackKey>(new GameObject("BackKey")); Add<ZucksAdStartShowInterstitial>(new GameObject("ZucksAdStartShowInterstitial")); });
        Engine.AddScene("KamTest", () => { Add<kamTestManager>(new GameObject("kamTestManager")); Add<ZucksAdStartShowRelativeBanner>(new GameObject("ZucksAdStartShowRelativeBanner")); });
        for (int stage = 1; stage <= 20; stage++)
        {
            Engine.AddScene(stage.ToString(), Stage);
        }
    }

    static void Title()
    {
        var manager = new GameObject("TitleManager");
        Add<BackKey>(manager);
        var title = Add<TitleManager>(manager);
        var ui = Add<TitleUIManager>(manager);
        var gameEnd = Add<GameEndPopUpManager>(manager);
        var option = Add<OptionPopUpManager>(manager);
        var zukan = Add<ZukanPopUpManager>(manager);
        var sounds = Add<UISoundManager>(manager);
        sounds.buttons.AddRange(new[] { ui.titleLogoBtn, ui.gameStartBtn, ui.optionBtn, ui.googlePlusBtn, ui.zukanBtn, ui.achievementBtn, gameEnd.yesBtn, gameEnd.noBtn });
        sounds.seNum.AddRange(Numbers(SEList.SlideOpen, SEList.SlideOpen, SEList.Open, SEList.Open, SEList.Open, SEList.Open, SEList.YButton, SEList.NButton));
        Hide(gameEnd.gameEndPopUp, gameEnd.popUpGuard, option.optionPopUp, option.popUpGuard, zukan.zukanPopUp, zukan.popUpGuard);
        Add<Animator>(new GameObject("GameStartImage"));
        title.transition.onTransitionComplete.AddListener(title.OnTransitionComplete);
        var background = new GameObject("TitleBG");
        background.transform.position = new Vector3(100f, 0f, 0f);
        Add<TitleBG>(background);
        var server = Add<dominoServerManager>(new GameObject("dominoServerManager"));
        Hide(server.Yes, server.No, server.Modoru);
        var sound = Add<SampleSoundManager>(new GameObject("SampleSoundManager"));
        Clips(sound.seList, i => Enum.GetName(typeof(SEList), i) ?? "SE" + i);
        Clips(sound.gameSeList, i => ((GameSEEnum)i).ToString());
        Clips(sound.bgmList, i => "BGM" + i);
    }

    static void Stage()
    {
        var manager = new GameObject("StageManager");
        var back = Add<TitleBackPopUpManager>(manager);
        var hint = Add<HintPopUpManager>(manager);
        Add<BackKey>(manager);
        Hide(back.gameEndPopUp, back.popUpGuard, hint.hintPopUp, hint.popUpGuard);
        hint.hintBadge.enabled = false;
        hint.menuBadge.enabled = false;
        var sounds = Add<UISoundManager>(manager);
        for (int i = 0; i < 11; i++)
        {
            sounds.buttons.Add((Button)Child(manager, typeof(Button), i == 3 ? "HintBtn" : "StageBtn" + i));
        }
        sounds.seNum.AddRange(Numbers(SEList.SlideOpen, SEList.Open, SEList.EventSave, SEList.Open, SEList.Open, SEList.Open, SEList.Open, SEList.EventTest, SEList.Open, SEList.Open, SEList.Open));
        sounds.buttons[3].onClick.AddListener(hint.PopUp);
    }

    /// <summary>
    /// Adds T to the object. Each empty field of a component type gets a new child object named
    /// "T.field" ("T.field[i]" in an array) that holds that component.
    /// </summary>
    static T Add<T>(GameObject target) where T : Component
    {
        var component = target.AddComponent<T>();
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            string name = typeof(T).Name + "." + field.Name;
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (!typeof(Component).IsAssignableFrom(type)) { continue; }
            if (field.GetValue(component) is Array array)
            {
                for (int i = 0; i < array.Length; i++) { array.SetValue(Child(target, type, name + "[" + i + "]"), i); }
            }
            else if (field.GetValue(component) == null)
            {
                field.SetValue(component, Child(target, type, name));
            }
        }
        return component;
    }

    static Component Child(GameObject parent, Type type, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent(type);
    }

    static void Hide(params Component[] components)
    {
        foreach (var c in components) { c.gameObject.SetActive(false); }
    }

    // The sounds' numbers, as the inspector holds them.
    static int[] Numbers(params SEList[] sounds) => Array.ConvertAll(sounds, s => (int)s);

    static void Clips(AudioClip[] clips, Func<int, string> name)
    {
        for (int i = 0; i < clips.Length; i++) { clips[i] = new AudioClip { name = name(i) }; }
    }
}
