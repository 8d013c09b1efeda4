// The level scenes: the 3-D tracks are Unity's and not rebuilt; here a level is a closed track of waypoints
// with the player's bike, an AI bike to copy, cameras, the race's controller (PlayExeMessage) and, where the
// level type needs them, crashable obstacles. A waypoint gives a coin; a lap has a roller and a spiral stretch,
// and the places where the tutorial's steps show.
using UnityEngine;
using static Build;

static class LevelScene
{
    /// <summary>
    /// 32 waypoints are spaced evenly on a circle of radius 120 in the XZ plane. Neighbours are
    /// 2·120·sin(π/32) ≈ 23.5 apart, and one lap passes all 32.
    /// </summary>
    const int Waypoints = 32;
    const float Radius = 120f;

    public static void Register()
    {
        // Build here is LevelScene's own method, which hides the Build class brought in by using
        // static, so all five scenes are made by the same track builder.
        foreach (string scene in new[] { "Level_Bridge", "Level_City", "Level_Snow", "Level_Dust", "Level_Mountain" })
            EngineDriver.RegisterScene(scene, Build);
        EngineDriver.RegisterPrefab("Explosion", () =>
        {
            var effect = new GameObject("Explosion");
            effect.AddComponent<DestroyEffect>().time = 1f;
            return effect;
        });
        EngineDriver.RegisterPrefab("Missile", () =>
        {
            var parent = new GameObject("MissileParent");
            parent.AddComponent<MissleParent>();
            GameObject body = Obj("Missile", parent);
            body.AddComponent<Rigidbody>();
            body.AddComponent<BoxCollider>().size = new Vector3(2, 2, 6);
            // Resources.Load runs each time the factory makes a missile, not at registration; both
            // components get the object for the Explosion name registered above.
            body.AddComponent<Missile>().explodeEffect = Resources.Load<GameObject>("Explosion");
            body.AddComponent<MissileChild>().explosionEffect = Resources.Load<GameObject>("Explosion");
            return parent;
        });
    }

    static GameObject Motor(string name, string tag, bool active)
    {
        GameObject motor = Obj(name, null, active);
        motor.tag = tag;
        motor.AddComponent<MotorInput>();
        motor.AddComponent<Rigidbody>();
        motor.AddComponent<BoxCollider>().size = new Vector3(3, 3, 6);
        return motor;
    }

    static void Build()
    {
        GameObject track = Obj("Track");
        var waypoints = new GameObject[Waypoints];
        for (int i = 0; i < Waypoints; i++)
        {
            float angle = 2 * Mathf.PI * i / Waypoints;
            waypoints[i] = Obj("Waypoint" + i, track);
            // Waypoint 0 sits at (0, 0, 120), and waypoint 8, with angle π/2, sits at (120, 0, 0).
            waypoints[i].transform.position = new Vector3(Radius * Mathf.Sin(angle), 0, Radius * (float)System.Math.Cos(angle));
        }
        GameObject player = Motor("PlayerMotor", "Player", true);
        var obstacles = Add<DistanceEnableManager>("Obstacles");
        obstacles.target = player.transform;
        if (GameData.selectedLevel.levelType == LevelType.Fence)
        {
            // Ten obstacles, at i = 2, 5, …, 29, each at the middle of segment i to i+1. The term
            // i / 3 % 3 - 1 gives -1, 0, 1, -1 …, so successive obstacles shift 3 units to one
            // side, stay centred, then shift to the other side.
            for (int i = 2; i < Waypoints; i += 3)
            {
                GameObject obstacle = Obj("Obstacle" + i, obstacles.gameObject);
                obstacle.tag = "ObstacleCrash";
                Vector3 from = waypoints[i].transform.position, to = waypoints[(i + 1) % Waypoints].transform.position;
                // Crossing up with the normalized segment gives a unit vector across the track in
                // the XZ plane, so side is 3 units long.
                Vector3 side = Vector3.Cross(Vector3.up, (to - from).normalized) * (i / 3 % 3 - 1) * 3;
                obstacle.transform.position = (from + to) / 2 + side;
                obstacle.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
                obstacle.AddComponent<DistanceEnable>().distance = 80f;
            }
        }
        var race = Add<PlayExeMessage>("PlayExeMessage");
        race.waypoints = waypoints;
        race.player = player.GetComponent<MotorInput>();
        // These are indices into waypoints, so each must stay below 32; the roller at 8 and the
        // spiral at 24 lie half a lap apart.
        race.rollerWaypoint = 8;
        race.spiralWaypoint = 24;
        race.guideWaypoints = new[] { 4, 6, 9, 12, 15, 18, 21, 25, 31 };
        race.aiMotor = Motor("AIMotor", "AI", false).GetComponent<MotorInput>();
        race.missile = Resources.Load<GameObject>("Missile");
        // Only the chase camera starts active; the top camera, like the AI bike, is created
        // inactive.
        race.cameras = new[] { Add<Camera>("ChaseCamera").gameObject, Add<Camera>("TopCamera", null, false).gameObject };
    }
}
