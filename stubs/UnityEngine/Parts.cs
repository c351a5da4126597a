// Stand-in for the Unity engine (plain, not Unity's code): input, time, camera, sprites, animator,
// UI image, scene loading and a 2D physics of circle colliders with no collision response and no drag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Mouse0 }

    /// <summary>Set by the host: axes held, keys pressed this frame, the mouse position.</summary>
    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<KeyCode> keysDown = new();
        public static Vector3 mousePosition;
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Time
    {
        internal static int frame;
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => fixedDeltaTime;
        public static float time => frame * fixedDeltaTime;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>A screen point is an offset from the camera, one pixel a world unit; the camera's z is kept.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new(transform.position.x + position.x, transform.position.y + position.y, transform.position.z);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public enum ForceMode2D { Force, Impulse }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new() { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Object.FindObjectsOfType<CircleCollider2D>().Where(c => (layerMask >> c.gameObject.layer & 1) != 0
                && (c.transform.position - point).magnitude <= radius + c.radius).ToArray();
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Given by the host: what builds each scene's objects.</summary>
        public static Dictionary<string, Action> builders = new();
        public static string loaded, pending;
        public static void LoadScene(string sceneName) => pending = sceneName;
    }
}
