/*
 * Wraps one DWM thumbnail that mirrors a source window into a rectangle of a destination window.
 * The constructor only records the windows, rectangles and display settings, and nothing reaches
 * DWM until Register gets a handle. Every setter and UpdateSource pushes the full current state
 * through Update, which does nothing while the thumbnail is unregistered. Unregister releases the
 * handle, and the finalizer does so if the caller never did.
 */
using System;

namespace Solmetra.Reuse.UI
{
    public class DWMThumbnail
    {
        /// <summary>
        /// This is the top of a byte's range and shows the thumbnail fully opaque. The constructor
        /// starts every thumbnail here.
        /// </summary>
        public const byte MaxOpacity = 255;

        /// <summary>
        /// Stored as edges because the constructor turns width and height into Right and Bottom:
        /// left 10 with width 200 gives Right 210. No member changes it after construction.
        /// </summary>
        NativeMethods.RECT destinationRECT;
        /// <summary>
        /// All four edges at zero means no source rectangle is sent (see Update).
        /// </summary>
        NativeMethods.RECT sourceRECT;

        byte opacity;
        bool visible;
        bool sourceClientAreaOnly;

        public IntPtr ID { get; private set; }
        public IntPtr DestinationWindow { get; private set; }
        public IntPtr SourceWindow { get; private set; }

        public int SourceLeft
        {
            set
            {
                this.sourceRECT.Left = value;
                this.Update();
            }
            get
            {
                return this.sourceRECT.Left;
            }
        }

        public int SourceTop
        {
            set
            {
                this.sourceRECT.Top = value;
                this.Update();
            }
            get
            {
                return this.sourceRECT.Top;
            }
        }

        public int SourceRight
        {
            set
            {
                this.sourceRECT.Right = value;
                this.Update();
            }
            get
            {
                return this.sourceRECT.Right;
            }
        }

        public int SourceBottom
        {
            set
            {
                this.sourceRECT.Bottom = value;
                this.Update();
            }
            get
            {
                return this.sourceRECT.Bottom;
            }
        }

        public byte Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                this.opacity = value;
                this.Update();
            }
        }

        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
                this.Update();
            }
        }

        public bool SourceClientAreaOnly
        {
            get
            {
                return this.sourceClientAreaOnly;
            }
            set
            {
                this.sourceClientAreaOnly = value;
                this.Update();
            }
        }

        public bool Registered
        {
            get
            {
                // A zero handle marks both a thumbnail that was never registered and one already
                // unregistered.
                return this.ID != IntPtr.Zero;
            }
        }

        public DWMThumbnail(IntPtr destWindow, int destLeft, int destTop, int destWidth, int destHeight, IntPtr sourceWindow, int sourceLeft, int sourceTop, int sourceWidth, int sourceHeight)
        {
            // Cleared before the setters below run, so each of their Update calls returns early
            // instead of calling DWM.
            ID = IntPtr.Zero;

            this.DestinationWindow = destWindow;
            this.SourceWindow      = sourceWindow;

            this.destinationRECT.Left = destLeft;
            this.destinationRECT.Top = destTop;
            this.destinationRECT.Right = destLeft + destWidth;
            this.destinationRECT.Bottom = destTop + destHeight;

            this.sourceRECT.Left = sourceLeft;
            this.sourceRECT.Top = sourceTop;
            this.sourceRECT.Right = sourceLeft + sourceWidth;
            this.sourceRECT.Bottom = sourceTop + sourceHeight;

            // Going through the properties still fills the fields that the first real Update after
            // Register will send.
            this.Opacity = MaxOpacity;
            this.Visible = true;
            this.SourceClientAreaOnly = false;
        }

        /// <summary>
        /// Zero source values make Update leave out the source rectangle.
        /// </summary>
        public DWMThumbnail(IntPtr destWindow, int destLeft, int destTop, int destWidth, int destHeight, IntPtr sourceWindow)
            : this(
                destWindow, destLeft, destTop, destWidth, destHeight,
                sourceWindow, 0, 0, 0, 0
            )
        {
        }

        public void Register(bool update)
        {
            // The import has PreserveSig false, so a failing HRESULT throws and ID keeps its old
            // value. On success the returned handle is stored here.
            this.ID = NativeMethods.DwmRegisterThumbnail(this.DestinationWindow, this.SourceWindow);

            // Passing false leaves DWM with no properties from this object until a setter or
            // Update runs.
            if (update)
            {
                this.Update();
            }
        }

        public void Update()
        {
            if (!this.Registered)
            {
                return;
            }

            NativeMethods.DWM_THUMBNAIL_PROPERTIES dwmProps = new NativeMethods.DWM_THUMBNAIL_PROPERTIES();

            /* Destination Rect (required) */
            dwmProps.dwFlags |= NativeMethods.DwmThumbnailFlags.DWM_TNP_RECTDESTINATION;
            dwmProps.rcDestination = this.destinationRECT;

            /* Source Rect (optional) */
            if ((this.sourceRECT.Left + this.sourceRECT.Top + this.sourceRECT.Right + this.sourceRECT.Bottom) != 0)
            {
                // Taken only when the four edges sum to something other than zero: 0,0,300,200
                // sums to 500 and is sent. The short constructor's all-zero rectangle leaves this
                // flag out.
                dwmProps.dwFlags |= NativeMethods.DwmThumbnailFlags.DWM_TNP_RECTSOURCE;
                dwmProps.rcSource = this.sourceRECT;
            }

            /* Opacity Value (required) */
            dwmProps.dwFlags |= NativeMethods.DwmThumbnailFlags.DWM_TNP_OPACITY;
            // Opacity, visibility and the client-area flag are sent on every call, not only the
            // one that changed.
            dwmProps.opacity = this.Opacity;

            /* Visible State (required) */            
            dwmProps.dwFlags |= NativeMethods.DwmThumbnailFlags.DWM_TNP_VISIBLE;
            dwmProps.fVisible = this.Visible;

            /* Client Area (optional) */
            dwmProps.dwFlags |= NativeMethods.DwmThumbnailFlags.DWM_TNP_SOURCECLIENTAREAONLY;
            // The flag is always set, so false is sent as well as true.
            dwmProps.fSourceClientAreaOnly = this.SourceClientAreaOnly;

            NativeMethods.DwmUpdateThumbnailProperties(this.ID, ref dwmProps);
        }

        public void UpdateSource(int sourceLeft, int sourceTop, int sourceWidth, int sourceHeight)
        {
            this.sourceRECT.Left = sourceLeft;
            this.sourceRECT.Top = sourceTop;
            // Converted to edges as in the constructor: left 50 with width 100 gives Right 150.
            this.sourceRECT.Right = sourceLeft + sourceWidth;
            this.sourceRECT.Bottom = sourceTop + sourceHeight;

            this.Update();
        }

        public void Unregister()
        {            
            if (this.Registered)
            {
                NativeMethods.DwmUnregisterThumbnail(this.ID);
                // Zeroed after the call so that a second Unregister, or the finalizer, skips DWM.
                this.ID = IntPtr.Zero;
            }
        }

        public void GetSourceSize(out int width, out int height)
        {
            NativeMethods.SIZE size = new NativeMethods.SIZE();
            // A failing HRESULT throws through the PreserveSig false import instead of returning
            // zero sizes.
            NativeMethods.DwmQueryThumbnailSourceSize(this.ID, out size);

            width = size.cx;
            height = size.cy;
        }

        /// <summary>
        /// Runs on the finalizer thread when the object is never explicitly unregistered. DWM
        /// drops the thumbnail with its destination window, and the failure to unregister it
        /// then would end the process if thrown here.
        /// </summary>
        ~DWMThumbnail()
        {
            try
            {
                this.Unregister();
            }
            catch
            {
                // ignored
            }
        }
    }
}
