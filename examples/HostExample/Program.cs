// Does the host's part for one rule: hands the ruleset the map on open and on close for rule "1"
// and the stored settings, then prints the rule text.
// Usage: HostExample MAP_ON_OPEN MAP_ON_CLOSE [key=value ...]
using Image_Convert.Rul;

Ruleset ruleset = new Ruleset();
ruleset.OnNewMapOnOpen("1", args.ElementAtOrDefault(0) ?? "");
ruleset.OnNewMapOnClose("1", args.ElementAtOrDefault(1) ?? "");
foreach (string setting in args.Skip(2))
{
    string[] keyValue = setting.Split('=', 2);
    ruleset.AppData(keyValue[0], keyValue.Length > 1 ? keyValue[1] : "");
}
Console.WriteLine(ruleset.GetRuleset());
