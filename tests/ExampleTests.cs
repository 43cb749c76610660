/*
 * Runs the example program in-process with redirected console streams and one permission argument,
 * then checks its output line by line. The first two lines are the section listings, so replies
 * start at index 2. Each stored authentication update adds a Reloaded line after its reply.
 */
using System.Reflection;
using System.Text.Json.Nodes;
using Xunit;

public class ExampleTests
{
    private static string[] Run(string input, string permission)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        // Invoke takes the entry point's parameters as an object array, so the string array of
        // arguments is wrapped as its single element.
        Assembly.Load("Example").EntryPoint.Invoke(null, [new[] { permission }]);
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void AuthenticationUpdateIsReadBackAndReloadsTheOptionsWithTheSecretProtected()
    {
        var lines = Run("""
            google-authentication {"clientId":"id","clientSecret":"s","callbackPath":"/signin","saveTokens":true}
            google-authentication
            """, "ManageGoogleAuthentication");
        // Index 2 is the update's reply, 3 its Reloaded line and 4 the later read. The secret
        // reads back only as true, not as its value.
        Assert.Equal("""{"clientId":"id","clientSecret":true,"callbackPath":"/signin","saveTokens":true}""", lines[4]);
        Assert.Matches("""^Reloaded: {"ClientID":"id","ClientSecret":"CfDJ8[^"]+","ClientSecretSecretName":null,"CallbackPath":{"Value":"/signin","HasValue":true},"SaveTokens":true}$""", lines[3]);
    }

    [Fact]
    public void InvalidValuesStoreNothingAndTheOptionsTakeOnlyValidSettings()
    {
        var lines = Run("""
            google-authentication {"clientSecret":"s"}
            google-authentication {"clientId":"x","callbackPath":"signin","saveTokens":1,"clientSecret":null,"clearClientSecret":"yes","other":2}
            google-authentication
            google-authentication {"clientId":"id"}
            google-authentication {"clearClientSecret":true}
            """, "ManageGoogleAuthentication");
        const string defaults = """Reloaded: {"ClientID":null,"ClientSecret":null,"ClientSecretSecretName":null,"CallbackPath":{"Value":null,"HasValue":false},"SaveTokens":false}""";
        // Indexes: 3 follows the secret-only update, 4 holds the errors (nothing is stored and
        // nothing reloads), 5 is the read, 6 and 7 come from the clientId update, and 8 and 9 come
        // from the clear. The options fall back to defaults both times the settings lack a client
        // ID or a secret.
        Assert.Equal([defaults, defaults], [lines[3], lines[9]]);
        // Every key but clientId fails: a path without a leading slash, a number for a boolean, a
        // null secret, a string for the clear flag and an unknown name. The errors keep the input
        // order.
        Assert.Equal(["callbackPath", "saveTokens", "clientSecret", "clearClientSecret", "other"], JsonNode.Parse(lines[4]).AsObject().Select(error => error.Key));
        // clientId is still null although its value was valid, because one error discards the
        // whole update.
        Assert.Equal("""{"clientId":null,"clientSecret":true,"callbackPath":null,"saveTokens":false}""", lines[5]);
        Assert.Equal("""{"clientId":"id","clientSecret":false,"callbackPath":null,"saveTokens":false}""", lines[8]);
    }

    [Fact]
    public void TagManagerUpdatesWithoutReloadAndItsPermissionDoesNotOpenAuthentication()
    {
        var lines = Run("""
            google-tag-manager {"containerId":"GTM-1"}
            google-tag-manager
            google-authentication
            none
            """, "ManageGoogleTagManager");
        Assert.Equal(["google-authentication", "google-tag-manager"], lines[..2].Select(line => (string)JsonNode.Parse(line)["Descriptor"]["Name"]));
        Assert.Equal(["""{"containerId":"GTM-1"}""", """{"containerId":"GTM-1"}""", "Forbidden", "Not found"], lines[2..]);
    }
}
