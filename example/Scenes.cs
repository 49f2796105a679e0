// The host's part of the game: each scene's objects, as its scene file would hold them, with the
// animation events that its animators carry. Sprites are blank placeholders named after their art.
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using SceneName = DischargedGameScenes.SceneName;

public static class Scenes
{
    public static void Register()
    {
        Engine.Register("01-Intro", Intro);
    }

    /// <summary>The one helper: an object at a local position, with components set up by the callback.</summary>
    public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static T Add<T>(this GameObject go, Action<T> setUp = null) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        setUp?.Invoke(component);
        return component;
    }

    static GameObject Sprite(this GameObject go, string sprite, bool shown = true)
    {
        go.Add<SpriteRenderer>(r => { r.sprite = new Sprite(sprite); r.enabled = shown; });
        return go;
    }

    static GameObject Box(this GameObject go, float width, float height)
    {
        go.Add<BoxCollider2D>(c => c.size = new Vector2(width, height));
        return go;
    }

    static FadeSceneManager Fade(GameObject on = null)
    {
        Image image = Make("Fade").Add<Image>();
        return (on ?? Make("FadeSceneManager")).Add<FadeSceneManager>(f => f.fadeImage = image);
    }

    static Camera Camera(string name = "Main Camera", float x = 0, float y = 0)
    {
        return Make(name).Add<Camera>(c => c.transform.position = new Vector3(x, y, -10));
    }

    static void Intro()
    {
        Camera();
        Animator bubble = Make("ConfirmBubble", 0, 2).Sprite("confirm_bubble").Add<Animator>().Starts("Hidden")
            .When("ShowInteractBubble", false, "Hidden").When("ShowInteractBubble", true, "Shown");
        Animator Character(string name, float x, bool female, string idle, string select)
        {
            GameObject go = Make(name, x).Sprite(name);
            go.Add<CharacterAnimatorEvents>(e => { e.isFemaleCharacter = female; e.introBubblePrompyAnimator = bubble; });
            return go.Add<Animator>().Starts(idle).When("idle", true, idle).When(female ? "selectF" : "selectM", true, select)
                .After(select, 1f, "OnCharacterSelected");
        }
        Animator male = Character("Male", 2, false, "M_selection_idle", "M_select");
        Animator female = Character("Female", -2, true, "F_select_idle", "F_select");
        FadeSceneManager fade = Fade();
        CharacterSelectManager select = Make("CharacterSelect").Add<CharacterSelectManager>(m =>
        {
            m.nextScene = SceneName.Track;
            m.malePlayerCharacter = male;
            m.femalePlayerCharacter = female;
            m.introBubblePrompyAnimator = bubble;
            m.fadeSceneManager = fade;
        });
        select.gameObject.Add<PlayerInput>().Bind("Move", select.ChoosePlayer).Bind("Interact", select.LockPlayer);
    }
}
