// A start of the game on the phone: the host's Game in a load context of its own, so that each start
// begins with the game's static state fresh, as a new process would; the server stand-in and the
// prefs file outlive it. Also the server stand-in's protocol, for reading what a player has saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Loader;
using Newtonsoft.Json.Linq;

public class Phone : IDisposable
{
    public const string Imsi = "460009876543210";
    public const string Imei = "860000000000099";

    /// <summary>
    /// A collectible context (base(true)), so Dispose can unload it and each Phone starts with
    /// fresh statics.
    /// </summary>
    class Context : AssemblyLoadContext
    {
        public Context() : base(true)
        {
        }

        /// <summary>
        /// Assemblies beside the tests load into this context. Returning null leaves the rest, such
        /// as the framework, to the default context.
        /// </summary>
        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
        }
    }

    readonly Context context = new Context();
    readonly object game;

    public Phone(string server, string prefs, params string[] more)
    {
        // A fixed identity, the same that Post sends as username and pwd, so the game and the
        // tests act as one player.
        var args = new List<string> { "--server", server, "--prefs", prefs, "--imsi", Imsi, "--imei", Imei };
        args.AddRange(more);
        Type type = context.LoadFromAssemblyName(new AssemblyName("Host")).GetType("Game");
        game = Activator.CreateInstance(type, new object[] { args.ToArray() });
    }

    public string Do(params string[] commands)
    {
        string output = string.Empty;
        foreach (string command in commands)
            output += (string)game.GetType().GetMethod("Do").Invoke(game, new object[] { command });
        return output;
    }

    // A static member of the game's own code in this start, e.g. Get("GameData", "goldCount").
    public object Get(string type, string member)
    {
        Type t = Type(type);
        FieldInfo field = t.GetField(member);
        // Fields are tried before properties. A name that is neither throws.
        return field != null ? field.GetValue(null) : t.GetProperty(member).GetValue(null);
    }

    public void Set(string type, string member, object value)
    {
        Type(type).GetField(member).SetValue(null, value);
    }

    // Calls a static method of the game's code, as another part of the game would.
    public object Call(string type, string method, params object[] args)
    {
        return Type(type).GetMethod(method).Invoke(null, args);
    }

    Type Type(string name)
    {
        // Names missing from Assembly-CSharp are looked up in Stubs; the result is null if neither
        // has the name.
        return context.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp")).GetType(name)
            ?? context.LoadFromAssemblyName(new AssemblyName("Stubs")).GetType(name);
    }

    public void Dispose()
    {
        context.Unload();
    }

    static readonly HttpClient client = new HttpClient();

    // Posts an action to the server as WebManager does and returns the answer.
    public static JObject Post(string server, string action, params object[] args)
    {
        // P carries the arguments as a JSON array: GetAward with 3, 2800, 10 sends [3,2800,10].
        var form = new FormUrlEncodedContent(new Dictionary<string, string>
        {
            { "A", action }, { "P", new JArray(args).ToString() }, { "username", Imsi }, { "pwd", Imei }
        });
        // This blocks until the answer comes. A body that is not JSON makes Parse throw.
        HttpResponseMessage response = client.PostAsync(server, form).Result;
        return JObject.Parse(response.Content.ReadAsStringAsync().Result);
    }
}
