// Stand-in for Tao.Platform.Windows.SimpleOpenGlControl, whose WGL context exists only on
// Windows. This one makes a GLX context on the control's own X window (Mono's WinForms on X11),
// makes it current before the Paint handlers run and swaps the buffers after them. Only the
// members the program uses are here.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tao.Platform.Windows
{
    public class SimpleOpenGlControl : UserControl
    {
        private const int GLX_RGBA = 4;
        private const int GLX_DOUBLEBUFFER = 5;
        private const int GLX_DEPTH_SIZE = 12;

        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport("libX11.so.6")]
        private static extern int XFree(IntPtr data);

        [DllImport("libGL.so.1")]
        private static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attributes);

        [DllImport("libGL.so.1")]
        private static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr shareList, bool direct);

        [DllImport("libGL.so.1")]
        private static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);

        [DllImport("libGL.so.1")]
        private static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);

        [DllImport("libGL.so.1")]
        private static extern void glXDestroyContext(IntPtr display, IntPtr context);

        [DllImport("libGL.so.1")]
        private static extern void glFinish();

        private IntPtr mDisplay;
        private IntPtr mContext;

        public SimpleOpenGlControl()
        {
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// AccumBits, ColorBits and StencilBits are stored but never read, and the GLX visual is
        /// chosen from DepthBits alone. Tao's control builds its pixel format from all of these
        /// counts. AutoCheckErrors is never read here either.
        /// </summary>
        public byte AccumBits { get; set; }
        public bool AutoCheckErrors { get; set; }
        public bool AutoFinish { get; set; }
        public bool AutoMakeCurrent { get; set; } = true;
        public bool AutoSwapBuffers { get; set; } = true;
        public byte ColorBits { get; set; } = 32;
        public byte DepthBits { get; set; } = 16;
        public byte StencilBits { get; set; }

        public void InitializeContexts()
        {
            if (mContext != IntPtr.Zero)
                return;

            mDisplay = XOpenDisplay(IntPtr.Zero);
            if (mDisplay == IntPtr.Zero)
                throw new InvalidOperationException("No X display for OpenGL.");

            var visual = glXChooseVisual(mDisplay, 0, new[] { GLX_RGBA, GLX_DOUBLEBUFFER, GLX_DEPTH_SIZE, DepthBits, 0 });
            if (visual == IntPtr.Zero)
                throw new InvalidOperationException("No GLX visual.");

            mContext = glXCreateContext(mDisplay, visual, IntPtr.Zero, true);
            XFree(visual);
            if (mContext == IntPtr.Zero)
                throw new InvalidOperationException("No GLX context.");

            MakeCurrent();
        }

        public void DestroyContexts()
        {
            if (mContext == IntPtr.Zero)
                return;

            glXMakeCurrent(mDisplay, IntPtr.Zero, IntPtr.Zero);
            glXDestroyContext(mDisplay, mContext);
            mContext = IntPtr.Zero;
        }

        public void MakeCurrent()
        {
            if (mContext != IntPtr.Zero)
                glXMakeCurrent(mDisplay, Handle, mContext);
        }

        public void SwapBuffers()
        {
            if (mContext != IntPtr.Zero)
                glXSwapBuffers(mDisplay, Handle);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Mesa's software GLX reads the window's size again only after a buffer swap; without
            // this, a window resized since the context was made keeps drawing at its old size.
            SwapBuffers();
            base.OnSizeChanged(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (mContext == IntPtr.Zero)
            {
                base.OnPaint(e);
                return;
            }

            if (AutoMakeCurrent)
                MakeCurrent();

            base.OnPaint(e);

            if (AutoFinish)
                glFinish();

            if (AutoSwapBuffers)
                SwapBuffers();
        }

        protected override void Dispose(bool disposing)
        {
            DestroyContexts();
            base.Dispose(disposing);
        }
    }
}
