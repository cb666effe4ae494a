// Replacement for Chunity's Chuck and ChuckSubInstance (outside code that no registry serves): the
// programs go to one ChucK VM of Debian's chuck, which runs them and holds their globals.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public class Chuck
{
    public delegate void FloatCallback(double value);
}

public class ChuckSubInstance : MonoBehaviour
{
    private const string GlobalLine = "global ";
    private Process vm;
    private int port;
    private int programs;
    private readonly HashSet<string> watched = new HashSet<string>();
    private readonly ConcurrentDictionary<string, double> globals = new ConcurrentDictionary<string, double>();
    private readonly ManualResetEventSlim running = new ManualResetEventSlim();

    /// <summary>Adds the program to this component's VM, started on first use. The program's file
    /// lies in StreamingAssets, so that me.dir() finds the samples there.</summary>
    public void RunCode(string code)
    {
        if (vm == null) { StartVm(); }
        Add("program" + ++programs, code);
        foreach (Match declared in Regex.Matches(code, @"global\s+float\s+(\w+)"))
        {
            string name = declared.Groups[1].Value;
            if (!watched.Add(name)) { continue; }
            // Prints the global, then again each time it changes, for OnOutput to read.
            Add("read-" + name, $"global float {name}; while (true) {{ chout <= \"{GlobalLine}{name} \" <= {name} <= IO.newline(); {name} => float last; while ({name} == last) 10::ms => now; }}");
        }
    }

    public Chuck.FloatCallback CreateGetFloatCallback(Action<double> callback)
    {
        return new Chuck.FloatCallback(callback);
    }

    /// <summary>Hands the callback the global's latest value read from the VM; no callback before a
    /// program has declared it.</summary>
    public void GetFloat(string name, Chuck.FloatCallback callback)
    {
        if (globals.TryGetValue(name, out double value)) { callback(value); }
    }

    private void StartVm()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        vm = Process.Start(new ProcessStartInfo("chuck", $"--loop --silent --verbose:2 --port:{port}") { RedirectStandardOutput = true, RedirectStandardError = true });
        vm.OutputDataReceived += (sender, line) => OnOutput(line.Data);
        vm.ErrorDataReceived += (sender, line) =>
        {
            if (line.Data == null) { return; }
            if (line.Data.EndsWith("starting virtual machine...")) { running.Set(); }
            Console.Error.WriteLine(line.Data);
        };
        vm.BeginOutputReadLine();
        vm.BeginErrorReadLine();
        // A client that connects before the VM runs can crash it, so adds wait for its start.
        while (!running.Wait(100) && !vm.HasExited) { }
    }

    private void OnOutput(string line)
    {
        if (line == null) { return; }
        if (!line.StartsWith(GlobalLine)) { Console.Error.WriteLine(line); return; }
        string[] parts = line.Split(' ');
        globals[parts[1]] = double.Parse(parts[2], CultureInfo.InvariantCulture);
    }

    private void Add(string name, string code)
    {
        string file = Path.Combine(Application.streamingAssetsPath, name + ".ck");
        File.WriteAllText(file, code);
        using (Process client = Process.Start("chuck", new[] { "--port:" + port, "+", file })) { client.WaitForExit(); }
        File.Delete(file);
    }

    private void OnDestroy()
    {
        if (vm == null) { return; }
        vm.Kill();
        // Also waits until the VM's last output has been handed on.
        vm.WaitForExit();
    }
}
