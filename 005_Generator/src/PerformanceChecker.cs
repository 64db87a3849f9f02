/*
 * Coroutine that measures frame rate on a fixed scene. It raises effects, shadow and physics
 * quality, then spawns a level and two trucks driving at full throttle. It records two seconds of
 * frame times with an orbiting PerformanceCam and stores the average and median FPS. Finally it
 * tears the scene down, restores quality and increments a PlayerPrefs counter. TruckLoaded
 * prepares each spawned truck before the measurement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PerformanceChecker
{
    /// <summary>
    /// Results in frames per second; both stay -1 until a TestPerformance run reaches its end.
    /// </summary>
    public static float AverageFPS = -1;
    public static float MedianFPS = -1;

    public static IEnumerator TestPerformance () {
        // Effects, shadow and physics levels are saved so they can be restored after the measurement.
        Quality.EffectsQuality currentEffectsLevel = Quality.Effects;
        Quality.ShadowQuality currentShadowsLevel = Quality.Shadow;
        Quality.PhysicsQuality currentPhysicsLevel = Quality.Physics;

        Quality.Effects = Quality.EffectsQuality.All;
        Quality.Shadow = Quality.ShadowQuality.DynamicHigh;
        Quality.Physics = Quality.PhysicsQuality.High;

        GameEntities.TruckInfo[] trucks;
        // Indices 1 and 2 are read below, so the database must hold at least three trucks.
        Database.Trucks (out trucks);

        var level = Generator.UI.CreateImmediate ("ui_level", "PerformanceChecker", "ui_level",
            null, UICameraOrtho.Instance.transform.position + Settings.Instance.UI.TruckSelectionPosition
            + new Vector3 ( -11.33f, -2f, 1), Quaternion.identity).GetComponent<Level> ();

        var truck = Generator.Trucks.Create ("truck_list_selection_1", trucks[1],
            new Vector3 ( -2f, 0f, -15.53255f), Quaternion.identity, null , 1);

        TruckLoaded (truck, level);

        truck = Generator.Trucks.Create ("truck_list_selection_2", trucks[2],
            new Vector3 ( -2f, 0f, -15.53255f) + Vector3.right * 2f, Quaternion.identity, null , 1);

        TruckLoaded ( truck, level);

        var light = new GameObject ("Light").AddComponent<Light> ();
        light.type = LightType.Directional;
        // truck now refers to the second spawned truck, so the camera orbits that one.
        var cam = PerformanceCam.Create ( truck.transform );

        DamageTarget.PrepareAll ();

        // The one-second wait keeps the frames right after spawning out of the sample.
        yield return new WaitForSeconds ( 1.0f );

        cam.Begin ();

        yield return new WaitForSeconds ( 2.0f );

        var deltaTimesAvg = cam.Finish ();
        // Converts seconds per frame to frames per second, e.g. an average delta of 0.02 s gives
        // 50 FPS.
        AverageFPS = 1f / deltaTimesAvg.AverageValue;
        MedianFPS = 1f / deltaTimesAvg.MedianValue;

        UnityEngine.Object.Destroy ( light.gameObject );
        UnityEngine.Object.Destroy ( cam.gameObject );

        // Removes both trucks and every UI object created with the "PerformanceChecker" type.
        Generator.Trucks.ClearAll ();
        Generator.UI.ClearAllFromType ("PerformanceChecker");

        Quality.Effects = currentEffectsLevel;
        Quality.Shadow = currentShadowsLevel;
        Quality.Physics = currentPhysicsLevel;

        // Counts how many times the check has completed.
        PlayerPrefs.SetInt ("PERFORMANCE_CHECKED", PlayerPrefs.GetInt ("PERFORMANCE_CHECKED", 0) + 1 );
    }

    /// <summary>
    /// Sets the body and truck collider layers and initialises upgrades, then moves the body to the
    /// "TruckBody1" layer and initialises the truck in the level.
    /// </summary>
    static void TruckLoaded ( CarController truck, Level level ) {
        truck.TruckBody.SetColliderLayers ( 29 );

        truck.SetColliderLayers ( 14 );

        truck.TruckUpgrades.Initialise ( false );

        truck.TruckBody.SetColliderLayers ( LayerMask.NameToLayer ("TruckBody1") );

        truck.Initialise ( false, false, level );

        // A fresh InputBase with throttle at 1 and input unblocked makes each truck drive on its
        // own during the test.
        truck.inputController = new InputBase ();
        truck.inputController.Initialise ( truck );
        truck.inputController.Throttle = 1f;
        truck.inputController.Blocked = false;
    }
}
