// The libraries' short examples: dotnet run --project examples -- <name>
var examples = new Dictionary<string, Action<string[]>>
{
    ["vallevex"] = Examples.ValleVexExample.Run,
    ["database"] = Examples.DatabaseExample.Run,
    ["core"] = Examples.CoreExample.Run,
    ["rra"] = Examples.RraExample.Run,
    ["iredes"] = Examples.IredesExample.Run,
    ["reporting"] = Examples.ReportingExample.Run,
};

// TryGetValue matches the name case-sensitively. With no name, or an unknown one, the usage line
// lists every key and the exit code is 1.
if (args.Length == 0 || !examples.TryGetValue(args[0], out var run))
{
    Console.WriteLine("usage: dotnet run --project examples -- <" + string.Join("|", examples.Keys) + "> [args]");
    return 1;
}
// The chosen example gets only the arguments that follow its name.
run(args.Skip(1).ToArray());
return 0;
