/*
 * Checks the validation attributes on the settings view model. Passing true validates every
 * attribute, not only Required. With no ClientID and the path "/signin!", both members fail,
 * ClientID first, while an ID with "/signin" passes.
 */
using System.ComponentModel.DataAnnotations;
using OrchardCore.Google.Authentication.ViewModels;
using Xunit;

public class ViewModelTests
{
    [Fact]
    public void ClientIdIsRequiredAndTheWholeCallbackPathMustMatchItsPattern()
    {
        var results = new List<ValidationResult>();
        var model = new GoogleAuthenticationSettingsViewModel { CallbackPath = "/signin!" };
        Assert.False(Validator.TryValidateObject(model, new ValidationContext(model), results, true));
        Assert.Equal(["ClientID", "CallbackPath"], results.SelectMany(result => result.MemberNames));
        model = new() { ClientID = "id", CallbackPath = "/signin" };
        Assert.True(Validator.TryValidateObject(model, new ValidationContext(model), null, true));
    }
}
