// The example's scene, built in code as the engine would load it from the scene file: the names,
// tags and components that the game's scripts look up. The kid stands 35 units ahead of the camera
// with his back to it, where a throw aimed at him comes down on him.
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// An item's place in this array becomes its Article.ArticleType, Excrement 0 up to Egg 5, and
    /// each name gives the resource paths Prefabs/NAME and Prefabs/NAMEOnGround.
    /// </summary>
    static readonly string[] Items = { "Excrement", "Mud", "Cake", "Tomato", "Pillow", "Egg" };

    /// <summary>Builds the scene on an empty stand-in and runs its first frame, so every script has started.</summary>
    public static void Build()
    {
        // Reset comes first, so a second Build starts from an empty scene with Random seeded to 0
        // and gives the same random picks each time.
        Host.Reset();
        GameObject camera = Make("MainCamera", "MainCamera", new Vector3(10, 1.5f, 325), null);
        camera.AddComponent<Camera>();
        PressKeyToPlayAnim keys = camera.AddComponent<PressKeyToPlayAnim>();
        keys.KeyName = new List<KeyCode> { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6 };
        keys.faces = new List<Material> { new Material { name = "NormalFace" }, new Material { name = "GrinFace" }, new Material { name = "TongueFace" } };
        // Holds one count per item type, in the order of Items, so each of the six items starts
        // with five in stock.
        camera.AddComponent<GUIManager>().articleNum = new List<int> { 5, 5, 5, 5, 5, 5 };
        Make("Line", "Untagged", new Vector3(10, 1.2f, 325), camera);
        foreach (string item in Items)
        {
            // This copy is a child of the camera, one unit ahead of it. Make sets the world
            // position before the parent, and the parent setter keeps that position.
            GameObject onScreen = Make(item + "OnGround", "Untagged", new Vector3(10, 1.5f, 326), camera);
            onScreen.AddComponent<MeshRenderer>();
            onScreen.AddComponent<ArticleOnScreen>();

            GameObject thrown = Make(item, "Untagged", Vector3.zero, null);
            thrown.AddComponent<Rigidbody>().useGravity = false;
            thrown.AddComponent<SphereCollider>().radius = 0.1f;
            // For example, Egg sits at index 5 in Items, so it gets type 5, and GUIManager indexes
            // articleNum with that same number.
            thrown.AddComponent<ArticalTouchGround>().type = (Article.ArticleType) System.Array.IndexOf(Items, item);
            // AddResource takes the object out of the scene, so the thrown item exists only as a
            // prefab until a script instantiates it.
            Host.AddResource("Prefabs/" + item, thrown);
            // Its collider-free copy would fall through the ground, where every collider is a trigger.
            GameObject onGround = Make(item + "OnGround", "Untagged", Vector3.zero, null);
            onGround.AddComponent<Rigidbody>().useGravity = false;
            Host.AddResource("Prefabs/" + item + "OnGround", onGround);
        }

        GameObject dizzy = Make("dizzyEffect", "Untagged", Vector3.zero, null);
        Host.AddResource("Effect/dizzyEffect", dizzy);
        // By now the dizzy effect is a prefab outside the scene, so Article holds the prefab's
        // Transform. The GameController must exist before the first frame, because
        // GUIManager.Start looks it up by tag.
        Make("GameController", "GameController", Vector3.zero, null).AddComponent<Article>().dizzyEffect = dizzy.transform;
        GameObject audio = Make("Audio", "Untagged", Vector3.zero, null);
        audio.AddComponent<AudioSource>();
        audio.AddComponent<SoundManager>();
        Make("Footsteps", "Untagged", Vector3.zero, null).AddComponent<AudioSource>();

        GameObject player = Make("Player", "Player", Vector3.zero, null);
        player.AddComponent<Animator>();
        player.AddComponent<NavMeshAgent>();
        player.AddComponent<Nav>();
        player.AddComponent<BoxCollider>().size = new Vector3(0.8f, 3.6f, 0.6f);
        // Without gravity the player stays at y 0. Its Rigidbody lets its colliders raise
        // OnTriggerEnter, because the host checks a pair only when one side has a Rigidbody.
        player.AddComponent<Rigidbody>().useGravity = false;
        Make("huabanche", "Untagged", Vector3.zero, player).AddComponent<MeshRenderer>().enabled = false;
        Make("gangguan", "Untagged", new Vector3(0, 1, 0), player).AddComponent<MeshRenderer>().enabled = false;
        // The face starts on faces[0], NormalFace. The renderer prints a face change only once a
        // material is already set, so this first assignment prints nothing.
        Make("______001", "Untagged", new Vector3(0, 1, 0), player).AddComponent<SkinnedMeshRenderer>().material = keys.faces[0];
        // Each body part is a cube of the given side at an offset from the player's feet. For
        // example, the head is a 0.3 cube centred 1.55 up. The player is at the origin with no
        // rotation, so these world offsets are also local offsets.
        Part(player, "HeadCollider", 0, 1.55f, 0, 0.3f);
        Part(player, "BackCollider", 0, 1.2f, -0.2f, 0.4f);
        Part(player, "AssCollider", 0, 0.85f, -0.2f, 0.3f);
        Part(player, "lHandCollider", -0.35f, 0.95f, 0, 0.2f);
        Part(player, "rHandCollider", 0.35f, 0.95f, 0, 0.2f);
        Part(player, "lFootCollider", -0.12f, 0.1f, 0, 0.2f);
        Part(player, "rFootCollider", 0.12f, 0.1f, 0, 0.2f);
        // The player and all its parts leave the scene as the prefab. The next line spawns a copy
        // named Player(Clone), still tagged Player, at z 360.
        Host.AddResource("Prefabs/Player", player);
        Object.Instantiate(player, new Vector3(10, 0, 360), Quaternion.identity);

        Make("PlayerRunFirst", "PlayerRunFirst", new Vector3(10, 0, 340), null);
        GameObject aim = Make("AimingDevice", "Untagged", Vector3.zero, null);
        aim.AddComponent<AimingDevice>();
        aim.AddComponent<RayTest>();
        // A centre at y -0.5 and a height of 1 put the top of the ground at y 0. It spans x -40 to
        // 60 and z 280 to 480.
        Make("Ground", "Ground", new Vector3(10, -0.5f, 380), null).AddComponent<BoxCollider>().size = new Vector3(100, 1, 200);
        // Three units past the kid, where a crawl ends.
        GameObject zone = Make("NavZone", "Untagged", new Vector3(10, 1, 364), null);
        // The zone covers x 7 to 13, y 0 to 2 and z 363 to 365.
        zone.AddComponent<BoxCollider>().size = new Vector3(6, 2, 2);
        AddNavPos addNavPos = zone.AddComponent<AddNavPos>();
        addNavPos.randomOrNot = false;
        // Both targets lie at z 380, two units either side of the kid's line at x 10.
        addNavPos.navPos.Add(Make("NavPos1", "Untagged", new Vector3(8, 0, 380), null).transform);
        addNavPos.navPos.Add(Make("NavPos2", "Untagged", new Vector3(12, 0, 380), null).transform);
        Make("Menu", "Untagged", Vector3.zero, null).AddComponent<PressPlay>();
        // This frame calls Start on every enabled script, so every component must be added before
        // this line.
        Host.Frame();
    }

    /// <summary>
    /// The GameObject constructor already puts the new object into the scene.
    /// </summary>
    static GameObject Make(string name, string tag, Vector3 position, GameObject parent)
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = position;
        if (parent != null)
        {
            made.transform.parent = parent.transform;
        }
        return made;
    }

    /// <summary>
    /// Adds a cube collider with sides of the given size.
    /// </summary>
    static void Part(GameObject player, string name, float x, float y, float z, float size)
    {
        Make(name, "Untagged", new Vector3(x, y, z), player).AddComponent<BoxCollider>().size = new Vector3(size, size, size);
    }
}
