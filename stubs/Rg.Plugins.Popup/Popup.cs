// Stand-in for the Rg.Plugins.Popup package (no registry here serves it): pop-up pages, their
// animation settings and the pop-up stack, written from the members that this program calls.
// The stack is a plain list; the host's renderer draws whatever page is on top of it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Pages")]
[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Animations")]

namespace Rg.Plugins.Popup.Animations
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }

    /// <summary>
    /// Scale animation settings; kept for the renderer, which plays none here.
    /// </summary>
    public class ScaleAnimation
    {
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }

        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        /// <summary>
        /// A tap on the page's background, outside its content: the page leaves the pop-up stack
        /// when CloseWhenBackgroundIsClicked is set.
        /// </summary>
        public void SendBackgroundClick()
        {
            if (CloseWhenBackgroundIsClicked)
            {
                _ = PopupNavigation.Instance.RemovePageAsync(this);
            }
        }
    }
}

namespace Rg.Plugins.Popup.Services
{
    public sealed class PopupNavigation
    {
        private readonly List<PopupPage> pilha = new List<PopupPage>();
        private readonly Dictionary<PopupPage, TaskCompletionSource<bool>> fechamentos = new Dictionary<PopupPage, TaskCompletionSource<bool>>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => pilha;

        public event EventHandler<PopupPage> Popped;

        /// <summary>
        /// Puts the page on top of the stack. The task ends when the page leaves the stack.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            var fechamento = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            fechamentos[page] = fechamento;
            pilha.Add(page);
            page.SendAppearing();
            return fechamento.Task;
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (pilha.Remove(page))
            {
                page.SendDisappearing();
                Popped?.Invoke(this, page);
                if (fechamentos.Remove(page, out var fechamento))
                {
                    fechamento.TrySetResult(true);
                }
            }
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }
    }
}
