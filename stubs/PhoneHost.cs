// Stand-in for the phone itself on a desktop: the left mouse button is one finger on the touch
// screen, Escape is the Back key, and the game window losing and regaining focus is the phone
// deactivating and activating the game.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Phone.Shell
{
    public class PhoneHost : DrawableGameComponent
    {
        private const string SDL = "libSDL2-2.0.so.0";
        private const int SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;
        private const int SDL_MOUSEMOTION = 0x400;
        private const int SDL_MOUSEBUTTONDOWN = 0x401;
        private const int SDL_MOUSEBUTTONUP = 0x402;
        private const int SDL_BUTTON_LEFT = 1;
        private const int BUTTON_BACK = 4;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int EventFilter(IntPtr userdata, IntPtr sdlEvent);

        [DllImport(SDL)]
        private static extern void SDL_AddEventWatch(EventFilter filter, IntPtr userdata);

        [DllImport(SDL)]
        private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(SDL)]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(SDL)]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(SDL)]
        private static extern void SDL_JoystickUpdate();

        private static MethodInfo mAddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, null, new Type[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

        private EventFilter mWatch;
        private static IntPtr mPad;
        private bool mBackDown;
        private bool mEscapeDown;
        private bool mFingerDown;

        public PhoneHost(Game game)
            : base(game)
        {
            // The phone has one Back key, however many games the process makes, and it is up when a
            // game starts, even where the last one quit before its frame was drawn.
            if (mPad == IntPtr.Zero)
            {
                mPad = SDL_JoystickOpen(SDL_JoystickAttachVirtual(SDL_JOYSTICK_TYPE_GAMECONTROLLER, 6, 21, 0));
            }
            this.SetBack(false);
            // The mouse is watched event by event, so a click shorter than a frame is not lost.
            this.mWatch = new EventFilter(this.OnEvent);
            SDL_AddEventWatch(this.mWatch, IntPtr.Zero);
            game.Window.KeyDown += (sender, e) =>
            {
                if (e.Key == Keys.Escape && !this.mEscapeDown)
                {
                    this.mEscapeDown = true;
                    this.PressBack();
                }
            };
            game.Window.KeyUp += (sender, e) => this.mEscapeDown &= e.Key != Keys.Escape;
            game.Deactivated += (sender, e) => PhoneApplicationService.Current.RaiseDeactivated();
            game.Activated += (sender, e) => PhoneApplicationService.Current.RaiseActivated();
        }

        /// <summary>
        /// Puts one touch of the finger into the touch screen.
        /// </summary>
        public void Touch(TouchLocationState state, Vector2 position)
        {
            mAddEvent.Invoke(null, new object[] { 1, state, position });
        }

        /// <summary>
        /// Presses the Back key until the frame is drawn, so the game's next Update sees it once,
        /// as on the phone.
        /// </summary>
        public void PressBack()
        {
            this.SetBack(true);
        }

        public override void Draw(GameTime gameTime)
        {
            if (this.mBackDown)
            {
                this.SetBack(false);
            }
            base.Draw(gameTime);
        }

        private void SetBack(bool down)
        {
            SDL_JoystickSetVirtualButton(mPad, BUTTON_BACK, (byte)(down ? 1 : 0));
            SDL_JoystickUpdate();
            this.mBackDown = down;
        }

        /// <summary>
        /// Reads SDL's mouse events: the type at offset 0, the button at 16, x and y at 20 and 24.
        /// </summary>
        private int OnEvent(IntPtr userdata, IntPtr sdlEvent)
        {
            int type = Marshal.ReadInt32(sdlEvent);
            Vector2 position = new Vector2(Marshal.ReadInt32(sdlEvent, 20), Marshal.ReadInt32(sdlEvent, 24));
            if ((type == SDL_MOUSEBUTTONDOWN || type == SDL_MOUSEBUTTONUP) && Marshal.ReadByte(sdlEvent, 16) == SDL_BUTTON_LEFT)
            {
                this.mFingerDown = type == SDL_MOUSEBUTTONDOWN;
                this.Touch(this.mFingerDown ? TouchLocationState.Pressed : TouchLocationState.Released, position);
            }
            else if (type == SDL_MOUSEMOTION && this.mFingerDown)
            {
                this.Touch(TouchLocationState.Moved, position);
            }
            return 1;
        }
    }
}
