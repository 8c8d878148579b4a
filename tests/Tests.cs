/*
 * Builds the scene afresh for each test, drives it with typed clicks or with lines put straight
 * into the SerialHandler, and checks the text Scene prints. Board starts a board script that makes
 * a COM2 file and sends the lines the test writes to it, and one Port click moves reading from
 * COM1 to COM2. Ends checks that the SerialHandler's reading thread finishes after an action.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class Tests : IDisposable
{
    Process board;

    public Tests(){
        Program.Build();
        Engine.Frame();
    }

    public void Dispose(){
        Engine.Quit();
        board?.Kill();
        // Deleting COM2 keeps the next Board from finding an old file and clicking too early.
        File.Delete("COM2");
    }

    static bool Until(Func<bool> done){
        // At most 500 frames 20 ms apart, about ten seconds, and the result is one last check.
        for(int i = 0; i < 500 && !done(); i++, Thread.Sleep(20)) Engine.Frame();
        return done();
    }

    static void Give(string line){
        var handler = Program.sensor.GetComponent<SerialHandler>();
        (handler.message, handler.updated) = (line + "\r", true);
        Engine.Frame();
    }

    // The board at COM2, read after a Port click.
    void Board(){
        board = Process.Start(new ProcessStartInfo("python3", "../../../../stubs/device.py COM2"){ UseShellExecute = false, RedirectStandardInput = true });
        board.StandardInput.WriteLine("0 0.38 0 0.92");
        Until(() => File.Exists("COM2"));
        Program.Type("p");
        Assert.True(Until(() => Program.Scene().Contains("Sensor (0.0, 0.0, 0.4, 0.9)")));
    }

    static bool Ends(Action act){
        var reading = (Thread)typeof(SerialHandler).GetField("thread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Program.sensor.GetComponent<SerialHandler>());
        act();
        return reading.Join(5000);
    }

    [Fact]
    public void LineTurnsModelAndMakesOneArrowPerVector(){
        // The line is given under a German culture, where the comma is the decimal mark, and holds
        // a bad token; the expected sensor (0.1, 0.3, 0.2, 0.4) shows 0.1 0.2 0.3 0.4 read with y
        // and z swapped.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Give("0.1 x 0.2 0.3 0.4 1 0 0 0 0 2");
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Frame();
        Assert.Equal("COM1 115200\nSensor (0.1, 0.3, 0.2, 0.4)\nArrow RGB(1.0, 0.5, 0.5) (0.0, 0.7, 0.0, 0.7) (1.0, 1.0, 1.0)"
            + "\nArrow RGB(0.6, 1.0, 0.5) (-0.7, 0.0, 0.0, 0.7) (1.0, 1.0, 1.0)\n", Program.Scene());
        Give("0 0 0 1 2 0 0");
        for(int i = 0; i < 60; i++) Engine.Frame();
        Assert.Contains("(0.5, 0.5, 0.5)\nArrow", Program.Scene());
        Engine.Frame();
        Assert.EndsWith("(0.5, 0.5, 0.5)\n", Program.Scene());
    }

    [Fact]
    public void ButtonsCycleTheirLabels(){
        // Eight clicks take COM1 to COM9 and the ninth wraps to COM1; the rate goes from 115200 to
        // 230400, then wraps to 9600.
        for(int i = 0; i < 8; i++) Program.Type("p");
        Program.Type("r");
        Assert.StartsWith("COM9 230400", Program.Scene());
        Program.Type("p");
        Program.Type("r");
        Assert.StartsWith("COM1 9600", Program.Scene());
    }

    [Fact]
    public void ReadsAtTheClickedPortAndRateUntilQuit(){
        Board();
        Program.Type("r");
        board.StandardInput.WriteLine("0 0 0 1");
        Assert.True(Until(() => Program.Scene().Contains("Sensor (0.0, 0.0, 0.0, 1.0)")));
        Assert.True(Ends(Engine.Quit));
    }

    [Fact]
    public void ReadingEndsWhenTheBoardGoesQuiet(){
        Board();
        Assert.True(Ends(board.StandardInput.Close));
    }
}
