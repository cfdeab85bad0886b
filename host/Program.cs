/*
 * The program's start: loads the scene, then plays it from the commands on standard input, one a
 * line, until the input ends or Escape reaches Application.Quit.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        SceneHost host = new SceneHost();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                host.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in '{0}': {1}", line, e.Message);
            }
        }
    }
}
