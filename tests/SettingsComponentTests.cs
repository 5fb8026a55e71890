/*
 * Renders SettingsComponent with bUnit and checks its manual barcode field. The tests cover the
 * attributes the caller passes, key releases handed to the host, changed text being stored and
 * shown again, and the fullscreen call into JavaScript.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor.Services;
using Server.Client.Components;

namespace Backend.Tests;

public class SettingsComponentTests : BunitContext
{
    private readonly List<KeyboardEventArgs> _keys = new();

    public SettingsComponentTests()
    {
        // MudBlazor's services have to be registered before a Mud component can render.
        Services.AddMudServices();
    }

    /// <summary>
    /// The extra id, class and style show which of the caller's attributes win, and each key event
    /// the host gets lands in _keys.
    /// </summary>
    private IRenderedComponent<T> RenderSettings<T>() where T : SettingsComponent => Render<T>(parameters => parameters
        .Add(p => p.BarcodeText, "123")
        .Add(p => p.OnBarcodeKeyDown, (KeyboardEventArgs e) => _keys.Add(e))
        .AddUnmatched("id", "scanner")
        .AddUnmatched("class", "theirs")
        .AddUnmatched("style", "color: red"));

    [Fact]
    public void ShowsTheManualBarcodeFieldOverTheCallersAttributes()
    {
        var overlay = RenderSettings<SettingsComponent>().Find("div");

        Assert.Equal("Codigo barras manual", overlay.QuerySelector("label")!.TextContent);
        Assert.Equal("123", overlay.QuerySelector("input")!.GetAttribute("value"));
        // The caller's id is kept, but the component's own class replaces theirs, and its own
        // style comes first.
        Assert.Equal(("scanner", "absolute"), (overlay.Id, overlay.ClassName));
        Assert.StartsWith("left:0;", overlay.GetAttribute("style"));
    }

    [Fact]
    public void HandsEachKeyReleaseToTheHost()
    {
        var key = new KeyboardEventArgs { Key = "Enter", Code = "NumpadEnter" };

        RenderSettings<SettingsComponent>().Find("input").KeyUp(key);

        Assert.Same(key, Assert.Single(_keys));
    }

    [Fact]
    public void StoresChangedTextAndShowsItOnTheNextRender()
    {
        var settings = RenderSettings<SettingsComponent>();

        settings.Find("input").Change("456");

        Assert.Equal("456", settings.Instance.BarcodeText);
        Assert.Equal("456", settings.Find("input").GetAttribute("value"));
    }

    [Fact]
    public async Task RequestFullscreenCallsThePageFunction()
    {
        // bUnit's JavaScript interop is strict by default, so this call has to be set up before it
        // happens.
        JSInterop.SetupVoid("requestFullScreen").SetVoidResult();
        var settings = RenderSettings<FullscreenSettings>();

        await settings.InvokeAsync(settings.Instance.Fullscreen);

        JSInterop.VerifyInvoke("requestFullScreen");
    }

    /// <summary>
    /// Subclassed so the test can reach RequestFullscreen.
    /// </summary>
    public class FullscreenSettings : SettingsComponent
    {
        public Task Fullscreen() => RequestFullscreen();
    }
}
