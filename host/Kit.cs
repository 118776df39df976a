// What the scenes are built from, as a scene file would hold them: objects, UI widgets, colliders,
// placeholder art (a sprite or clip with just a name) and the on-screen controls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class Kit
    {
        /// <summary>The on-screen controls of the running scene: what holding and letting go do. The shell empties it before each scene is built.</summary>
        public static readonly Dictionary<string, (Action press, Action release)> Controls = new Dictionary<string, (Action, Action)>();

        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent.transform);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> setup = null) where T : Component
        {
            var component = go.AddComponent<T>();
            setup?.Invoke(component);
            return component;
        }

        public static GameObject Hidden(this GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        public static Sprite Art(string name) { return new Sprite(name); }

        public static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }

        public static Text Label(GameObject parent, string name, string text)
        {
            return Obj(name, parent).Add<Text>(t => t.text = text);
        }

        public static Image Picture(GameObject parent, string name, Sprite sprite = null)
        {
            return Obj(name, parent).Add<Image>(i => i.sprite = sprite);
        }

        public static Button Button(GameObject parent, string name, string label, UnityAction onClick = null)
        {
            var go = Obj(name, parent);
            go.Add<Image>();
            var button = go.Add<Button>();
            Label(go, "Text", label);
            if (onClick != null)
                button.onClick.AddListener(onClick);
            return button;
        }

        public static Dropdown Dropdown(GameObject parent, string name, params string[] options)
        {
            var dropdown = Obj(name, parent).Add<Dropdown>();
            dropdown.captionText = Label(dropdown.gameObject, "Label", "");
            foreach (var option in options)
                dropdown.options.Add(new Dropdown.OptionData(option));
            dropdown.RefreshShownValue();
            return dropdown;
        }

        /// <summary>A solid box (ground or wall) with its sprite.</summary>
        public static GameObject Solid(string name, float x, float y, float width, float height, GameObject parent = null)
        {
            var go = Obj(name, parent, x, y);
            go.Add<SpriteRenderer>(r => r.sprite = Art(name));
            Box(go, width, height, false);
            return go;
        }

        public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
        {
            return go.Add<BoxCollider2D>(b =>
            {
                b.size = new Vector2(width, height);
                b.isTrigger = trigger;
            });
        }

        /// <summary>A template for Instantiate, outside the running scene.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build = null)
        {
            var go = new GameObject(name);
            build?.Invoke(go);
            return Engine.MakePrefab(go);
        }

        /// <summary>A short-lived effect: a particle system that destroys itself.</summary>
        public static GameObject Effect(string name, float duration = 0.5f)
        {
            return Prefab(name, go =>
            {
                go.Add<ParticleSystem>(p => p.duration = duration);
                go.Add<Renderer>();
                go.Add<AutoDestroyParticleSystem>();
            });
        }

        public static LoadScene Loader(GameObject parent)
        {
            return Obj("Loader", parent).Add<LoadScene>(l => l.BlackTexture = new Texture2D(1, 1) { name = "BlackScreen" });
        }
    }
}
