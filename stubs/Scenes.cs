// Stand-in for the Unity scene files: builds in code, for 0_MainMenu, 1_Levels and 2_GamePlay, just
// the objects that the scripts find by name or are wired to, as blank placeholders with the scripts
// attached and their fields set. Panels start off screen; there is no art.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name, parent);
        made.transform.localPosition = new Vector3(x, y, 0);
        made.SetActive(active);
        return made;
    }

    static GameObject With<T>(GameObject target) where T : Component, new()
    {
        target.AddComponent<T>();
        return target;
    }

    /// <summary>A hidden cut-scene with the children given, those at the indices given holding an Animation.</summary>
    static GameObject CutScene(string name, int children, params int[] animated)
    {
        var scene = Make(name, active: false);
        for (int i = 0; i < children; i++)
        {
            var child = Make(name + i, parent: scene);
            if (animated.Contains(i))
                child.AddComponent<Animation>();
        }
        return scene;
    }

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "0_MainMenu":
                With<ScaleBtnEffect>(Make("Play", -10, -1.1f));
                Make("logo").transform.localScale = new Vector3(0, 0, 0);
                Make("RateUs", -10, -1.8f);
                Make("Dialog", -10);
                With<LoopRotate>(With<ScaleBtnEffect>(Make("light")));
                With<MainMenuEfftecs>(Make("MainMenuEfftecs"));
                break;
            case "1_Levels":
                var canvas = Make("Canvas");
                var snap = With<ScrollSnapRect>(Make("Scroll Snap", parent: canvas));
                for (int i = 1; i <= 8; i++)
                {
                    var level = Make("Level" + i, i, parent: snap);
                    Make("Open", parent: level, active: false);
                    Make("Lock", parent: level);
                }
                var levels = Make("Levels").AddComponent<LevelsScript>();
                levels.loadingMenu = Make("Loading", active: false);
                levels.snapRect = snap;
                break;
            case "2_GamePlay":
                var play = Make("TimerBg", 0, 4).AddComponent<GamePlayScript>();
                play.LPlay = Enumerable.Range(1, 8).Select(i => Make("LPlay" + i, active: false)).ToArray();
                play.map = Make("Map");
                play.mapIcons = Enumerable.Range(0, 2).Select(i => With<KGFMapIcon>(Make("MapIcon" + i, active: false))).ToArray();
                play.controlls = Enumerable.Range(0, 3).Select(i => With<Image>(Make("Control" + i))).ToArray();
                play.rccCam = With<RCCCarCamera>(Make("RCCMainCamera"));
                play.loading = Make("Loading", active: false);
                With<tk2dTextMesh>(Make("Timer"));
                With<Image>(Make("Gas"));
                With<Image>(Make("Brake"));
                Make("Pause", 0, 4);
                foreach (var panel in new[] { "PauseMenu", "TimesUp", "GameOver", "LevelComplete", "Win" })
                    Make(panel, -10);
                With<Collider>(Make("DeliveryPoint"));
                With<Collider>(Make("ParkingPoint"));
                With<waterGameOver>(With<Collider>(Make("Water")));
                With<Collider>(Make("Obstacle")).tag = "gameover";
                var fade = Make("Fade").AddComponent<fade_script>();
                fade.fadeImg = With<Image>(Make("FadeImg", active: false));
                fade.gamePlayScript = play.gameObject;
                play.Truck = With<CollisionScript>(With<Rigidbody>(Make("Truck")));
                var delivery = play.Truck.AddComponent<DeliveryPointScript>();
                delivery.AgentAnim = CutScene("AgentAnim", 3, 2);
                delivery.CriminalAnim = CutScene("CriminalAnim", 3, 2);
                delivery.pumpAnim = CutScene("pumpAnim", 1, 0);
                delivery.ChallanAnim = CutScene("ChallanAnim", 2, 0, 1);
                delivery.SecondCop = CutScene("SecondCop", 0);
                delivery.fadeProcess = fade;
                delivery.gameplayscript = play;
                break;
        }
    }
}
