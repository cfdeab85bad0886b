using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvklidFunctions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the program's scene through the host and drives it with the host's commands.
/// </summary>
public abstract class SceneTest
{
    protected readonly SceneHost host = new SceneHost();

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
            host.Execute(command);
    }

    protected string Output(params string[] commands) => Printed(() => Run(commands));

    /// <summary>
    /// What the action prints, with the given text as its standard input.
    /// </summary>
    protected static string Printed(Action action, string input = "")
    {
        TextReader stdin = Console.In;
        TextWriter stdout = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    protected List<WhatIsThat> Figures(GetObjectType what) => host.Figures().Select(figure => figure.GetComponent<WhatIsThat>()).Where(figure => figure.what == what).ToList();

    protected static void Near(double x, double y, Vector point, double tolerance = 1e-3)
    {
        Assert.True(Math.Abs(point.x - x) < tolerance && Math.Abs(point.y - y) < tolerance, string.Format("expected {0}, {1} but was {2}", x, y, point));
    }

    /// <summary>
    /// Centre on the x axis and radius of the half-plane line through two points with different x.
    /// </summary>
    protected static (double centre, double radius) Semicircle(Vector p, Vector q)
    {
        double centre = (p.x * p.x + p.y * p.y - q.x * q.x - q.y * q.y) / (2 * (p.x - q.x));
        return (centre, Math.Sqrt((p.x - centre) * (p.x - centre) + p.y * p.y));
    }

    protected static double HyperbolicDistance(Vector p, Vector q) => Math.Acosh(1 + ((p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y)) / (2 * p.y * q.y));
}
