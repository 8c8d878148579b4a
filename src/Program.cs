// The start: it does the host's part and no more.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Public so the tests can reach the components Build puts on it.
    /// </summary>
    public static GameObject sensor;
    static PortButton port;
    static RateButton rate;

    /// <summary>
    /// The steps run in this order because Clear empties the whole scene list, so the arrow must be
    /// made before anything that should stay in the scene.
    /// </summary>
    public static void Build(){
        var arrow = new GameObject("Arrow");
        arrow.AddComponent<Vector>();
        new GameObject("default").AddComponent<Renderer>().transform.SetParent(arrow.transform);
        Engine.objects.Clear(); // the arrow is a prefab, out of the scene
        sensor = new GameObject("Sensor");
        sensor.AddComponent<SerialHandler>();
        sensor.AddComponent<MessageHandler>();
        sensor.AddComponent<SetQuaternion>();
        sensor.AddComponent<ArrowGenerater>().prefab = arrow;
        port = new GameObject("Port").AddComponent<PortButton>();
        rate = new GameObject("Rate").AddComponent<RateButton>();
        port.handler = rate.handler = sensor;
        foreach(var button in new Component[]{ port, rate }){
            // Each label is a child of its button, where Scene finds it with
            // GetComponentInChildren.
            new GameObject("Label").AddComponent<Text>().transform.SetParent(button.transform);
        }
    }

    public static void Type(string line){
        if(line == "p") port.OnClick();
        if(line == "r") rate.OnClick();
    }

    public static void Main(){
        Build();
        Engine.Frame(); // Start, before any click
        // Typed lines are handled on this thread, alongside the frames; end of input makes
        // ReadLine give null and ends the thread.
        var input = new Thread(() => { for(string line; (line = Console.ReadLine()) != null;) Type(line); });
        input.Start();
        for(int frame = 0; input.IsAlive; frame++){
            Engine.Frame();
            // Prints from frame 0 on, every 50 frames, roughly once a second with the 20 ms sleep.
            if(frame % 50 == 0) Console.WriteLine(Scene());
            Thread.Sleep(20);
        }
        // Quit destroys every object so each component gets OnDestroy.
        Engine.Quit();
    }

    // In place of the renderer.
    public static string Scene() => $"{port.GetComponentInChildren<Text>().text} {rate.GetComponentInChildren<Text>().text}\nSensor {sensor.transform.rotation}\n"
        + string.Concat(Engine.objects.Where(g => g.name == "Arrow").Select(g =>
            $"Arrow {g.transform.GetComponentInChildren<Renderer>().material.color} {g.transform.rotation} {g.transform.localScale}\n"));
}
