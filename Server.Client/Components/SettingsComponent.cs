/*
 * Renders a full-screen dark overlay with a labelled text input for entering a barcode by hand.
 * Each key release in the input is passed to the parent through OnBarcodeKeyDown, and committing
 * the text writes it back into BarcodeText. RequestFullscreen separately calls a browser-side
 * JavaScript function by name.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Server.Client.Components;

public class SettingsComponent : ComponentBase
{
    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    [Inject]
    private IDialogService DialogService { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object> AdditionalAttributes { get; set; } = new();
    [Parameter]
    public required string BarcodeText { get; set; }
    [Parameter]
    public required EventCallback<KeyboardEventArgs> OnBarcodeKeyDown { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // Captured attributes are added first so the fixed class and style below come later and
        // win over any a caller passes with the same name.
        builder.AddMultipleAttributes(1, AdditionalAttributes);
        builder.AddAttribute(2, "class", "absolute");
        builder.AddAttribute(3, "style", "left:0; top:0; right: 0; bottom: 0; background:#1F2937; z-index: 99999; padding: 10px");

        builder.OpenElement(4, "div");
        builder.AddMarkupContent(5, "<label style=\"color: #E5E7EB\">Codigo barras manual</label>\r\n        ");

        builder.OpenElement(6, "input");
        // Fires on key release, not key press, and forwards the event unchanged.
        builder.AddAttribute(7, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleBarcodeKeyDown));
        builder.AddAttribute(8, "type", "text");
        builder.AddAttribute(9, "style", "width: 100%; border: 1px solid #4B5563; padding: 4px ; background: #4B5563; color: #E5E7EB");
        builder.AddAttribute(10, "value", BindConverter.FormatValue(BarcodeText));
        // Runs on change, when the field is committed, not on every keystroke;
        // SetUpdatesAttributeName marks value as the attribute this event keeps in sync.
        builder.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => BarcodeText = value, BarcodeText));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    protected async Task RequestFullscreen()
    {
        // Awaits the JavaScript call, so an error thrown by it surfaces here as a JSException.
        await JSRuntime.InvokeVoidAsync("requestFullScreen");
    }

    private async Task HandleBarcodeKeyDown(KeyboardEventArgs e)
    {
        await OnBarcodeKeyDown.InvokeAsync(e);
    }
}
