// The start: does the host's part of the game scene (what the scene file and the player would do)
// and runs frames on the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Makes an empty child of parent at localPosition in the parent's space and on the parent's
    /// layer; the car's wheels and named points are built with it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps the child's local values, so the localPosition set next is relative
        // to the parent and not to the world.
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = localPosition;
        // Children share the parent's layer, so a child collider such as carTop sits on the Car
        // layer with the body.
        child.layer = parent.layer;
        return child;
    }

    /// <summary>
    /// Adds a wheel of radius 0.5 half a unit below the car at x, plus a motorised WheelJoint2D on
    /// the car body joined to it; each call adds one more joint to the car.
    /// </summary>
    static Rigidbody2D Wheel(GameObject car, string name, float x)
    {
        GameObject wheel = Child(car, name, new Vector3(x, -0.5f, 0));
        wheel.AddComponent<CircleCollider2D>().radius = 0.5f;
        Rigidbody2D body = wheel.AddComponent<Rigidbody2D>();
        WheelJoint2D joint = car.AddComponent<WheelJoint2D>();
        joint.connectedBody = body;
        joint.useMotor = true;
        return body;
    }

    static void Main()
    {
        Host.Reset();
        global::Main main = global::Main.Sington();
        InGame inGame = new GameObject("InGame").AddComponent<InGame>();
        inGame.worm = new GameObject("Worm").AddComponent<Worm>();
        inGame.worm.transform.position = new Vector3(-30, 0, 0);

        // The road box is 400 by 2 and centred at (100, -1.5), so its top is at y = -0.5 and it
        // spans x from -100 to 300.
        GameObject road = new GameObject("Road");
        road.layer = LayerMask.NameToLayer("Road");
        road.transform.position = new Vector3(100, -1.5f, 0);
        road.AddComponent<BoxCollider2D>().size = new Vector2(400, 2);

        GameObject car = new GameObject("carbody1");
        car.layer = LayerMask.NameToLayer("Car");
        // With the car at y 0.5, the wheel centres sit at y 0 and their bottoms (radius 0.5) at
        // -0.5, right on the road's top.
        car.transform.position = new Vector3(0, 0.5f, 0);
        car.AddComponent<Rigidbody2D>();
        car.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
        Wheel(car, "wheelBack", -1.2f);
        Wheel(car, "wheelFront", 1.2f);
        Child(car, "SmallBoostPosition", new Vector3(-1.6f, 0, 0));
        Child(car, "BigBoostPosition", new Vector3(-1.6f, 0.2f, 0));
        Child(car, "center", new Vector3(0, -0.2f, 0));
        Child(car, "gunPoint", new Vector3(0.5f, 0.6f, 0));
        Child(car, "sawPoint", new Vector3(1.6f, 0, 0));
        Child(car, "carTop", new Vector3(0, 0.7f, 0)).AddComponent<BoxCollider2D>().size = new Vector2(2, 0.3f);
        Car carScript = car.AddComponent<Car>();
        carScript.carid = "carbody1";
        // The mask has only the road layer's bit set; layer 8, for example, would give 256.
        carScript.roadHitLayer = 1 << road.layer;
        carScript.detectUnderground = true;
        carScript.smallBoostEffect = new GameObject("smallBoostEffect", typeof(SpriteRenderer));
        carScript.bigBoostEffect = new GameObject("bigBoostEffect", typeof(SpriteRenderer));

        Pet1 pet = new GameObject("Pet1").AddComponent<Pet1>();
        pet.positionOffset = new Vector3(-2, 2, 0);

        NestStation station = new GameObject("NestStation").AddComponent<NestStation>();
        station.distance = new GameObject("distance").AddComponent<Text>();
        station.layer = carScript.roadHitLayer;
        station.forwardDistanceMin = 20;
        station.scaleDistanceOffset.AddRange(new[] { 10, 0 });
        station.SetStationPosition(60);

        GameObject park = new GameObject("ParkStage");
        // The trigger is 4 by 10 around (45, 0.5) and covers x 43 to 47; being a trigger, it lets
        // the car pass through instead of blocking it.
        park.transform.position = new Vector3(45, 0.5f, 0);
        BoxCollider2D parkTrigger = park.AddComponent<BoxCollider2D>();
        parkTrigger.size = new Vector2(4, 10);
        parkTrigger.isTrigger = true;
        park.AddComponent<ParkStage>().forceCarFlag = true;

        // The state is set to Run and the motor direction to forward before any frame runs.
        inGame.gamestate = InGame.GameState.Run;
        carScript.carMotoDir = 1;
        // Eight steps of one second each; the boosts are asked for at seconds 2 and 3, before that
        // second's frames run.
        for (int second = 1; second <= 8; second++)
        {
            if (second == 2) Console.WriteLine("small boost: " + carScript.SmallBoost());
            if (second == 3)
            {
                // The bar gets 20 just before the big boost is asked for.
                carScript.AddBoostBar(20);
                Console.WriteLine("big boost: " + carScript.BigBoost());
            }
            Host.Run(1f);
            // Big is reported when both timers are still running.
            string boost = carScript.nowBigBoostTime > 0 ? "big" : carScript.nowSmallBoostTime > 0 ? "small" : "none";
            Console.WriteLine($"t={second}s car x={car.transform.position.x:F1} y={car.transform.position.y:F1} " +
                $"speed={carScript.rigid.velocity.x:F1} boostBar={carScript.boostBar:F2} boost={boost} " +
                $"grounded={carScript.isground} motor={carScript.wheelList[0].needMotoSpeed:F0}deg/s game={inGame.gamestate} " +
                $"camera={inGame.gameCamera.cameraState} station x={station.transform.position.x:F1} y={station.transform.position.y:F1}");
        }
        // Printed after the run: the stats the car holds for its id and the current scene.
        Console.WriteLine($"stats from data ({carScript.carid}, scene {main.nowScene}): speed={carScript.carSpeed} " +
            $"friction={carScript.wheelFriction} rotatePower={carScript.rotatePower} motoMaxForce={carScript.motoMaxForce} " +
            $"bigBoost={carScript.bigBoostSpeed}x{carScript.bigBoostTime}s smallBoost={carScript.smallBoostSpeed}x{carScript.smallBoostTime}s " +
            $"addBoostSpeed={carScript.addBoostSpeed} luck={carScript.luck}");
    }
}
