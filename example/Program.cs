using System;

/// <summary>
/// dotnet run --project example -- SCENE, then one command a line (see README.md).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || Array.IndexOf(Scene.Names, args[0]) < 0)
        {
            Console.Error.WriteLine("usage: example SCENE, SCENE one of " + string.Join(", ", Scene.Names));
            return 2;
        }
        Scene scene = Scene.Load(args[0]);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string shown = scene.Do(line);
            if (shown != null) Console.WriteLine(shown);
        }
        scene.Dispose();
        return 0;
    }
}
