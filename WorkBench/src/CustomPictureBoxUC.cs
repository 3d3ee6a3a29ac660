using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace WorkBench
{
  /// <summary>
  /// Draws a list of bitmaps into its own back buffer and copies the buffer to the screen on paint.
  /// </summary>
  public class CustomPictureBoxUC : System.Windows.Forms.UserControl
  {
     /// <summary>
     /// The layer value is stored, but drawing order is only the order in which images were added.
     /// </summary>
     private class ImageObj
     {
        public Bitmap bmp;
        public float x, y, width, height;
        public int layer;

        public ImageObj() : base()
        {
           bmp = null;
           x = y = width = height = 0.0F;
           layer = 0;
        }
     }

     private BufferedGraphicsContext backBufferContext;
     private BufferedGraphics bufferGraphics;
     public bool AutomaticRedraw = true;

     List<ImageObj> imageList = new List<ImageObj>();

     private System.ComponentModel.IContainer components = null;

     #region Constructor/Destructors
     public CustomPictureBoxUC() : base()
     {
        // This call is required by the Windows Form Designer.
        InitializeComponent();
        /// Set some drawing style properties for the user control
        this.DoubleBuffered = false;  // True to prevent flicker
        // This is done to enable two buffer layers.  The first is the back buffering i.e. starting the drawing in memory
        // drawing all the objects before sending to the next layer.  The second is so that the entire bitmap can be drawn
        // as a complete bitmap quickly without clearing background.  For that reason do no repaint the background with
        // onpaintbackground, this causes wasted time since the back buffer will overwrite the background with either
        // a clearing of white or onpaint drawing.
        SetStyle(ControlStyles.UserPaint, true);
        // With AllPaintingInWmPaint the background is not erased separately, because OnPaint
        // copies the whole buffer over it.
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        backBufferContext = new BufferedGraphicsContext();
        RecreateBuffers();
        DrawAllGraphics();
     }
     #endregion

     /// <summary>
     /// The buffer is one pixel wider and taller than the control, and must be rebuilt whenever the
     /// size changes or painting would use the old area.
     /// </summary>
     private void RecreateBuffers()
     {
         if(bufferGraphics != null)
            bufferGraphics.Dispose();    // Get ride of old buffers if any remain

         if (backBufferContext == null)
            return;

         //- Allocate buffer area the range of client area of window
         bufferGraphics = backBufferContext.Allocate(this.CreateGraphics(),
            new Rectangle(0, 0, this.Size.Width + 1, this.Size.Height + 1));

         this.Invalidate();
     }

/// For this derived class we need to override some of the parent classes methods.
/// onresize - occurs when window is resized, the widwo must redraw itself, imagine if
/// you were inside the derived windows this is where you grab the window handle for
/// when the window might not have it.
    protected override void OnResize(EventArgs e)
       {
       // Resizing throws away the buffer contents, so every image has to be drawn again.
       base.OnResize (e);
       RecreateBuffers();
       DrawAllGraphics();
       }
/// onpaint - when a paint event is hit, such as creating the window it is
/// where you put your display onto the main bitmap
    protected override void OnPaint(PaintEventArgs e)
       {
       if(bufferGraphics != null)
          {
          // Render the the back buffer into the main bitmap so
          // that it is shown.  The equivalent opengl routines would
          // be to go into blinking mode.
          bufferGraphics.Render(e.Graphics);
          }
       }
     private void DrawAllGraphics()
     {
         if (bufferGraphics == null)
            return;
         if (bufferGraphics.Graphics == null)
            return;

         // Each pass clears and draws everything again, so the cost grows with the number of
         // images.
         bufferGraphics.Graphics.Clear(BackColor);
         bufferGraphics.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
         bufferGraphics.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
         // ADD IMAGES FROM YOUR LIST.
         foreach (ImageObj im in imageList)
         {
           // An image that cannot be drawn, for example a null bitmap, is skipped and the rest are
           // still drawn.
           try
           {
             bufferGraphics.Graphics.DrawImage(im.bmp, im.x, im.y, im.width, im.height);
           }
           catch
           {}
         }
     }

     public void ClearImages()
     {
       imageList.Clear();
       if (AutomaticRedraw)
       {
          DrawAllGraphics();
          this.Invalidate();
       }
     }
     /// <summary>
     /// Keeps a reference to the caller's bitmap, so the bitmap must stay undisposed while it is
     /// listed.
     /// </summary>
     public void AddImage(Bitmap img, float x, float y, float width, float height, int layer)
     {
       ImageObj im = new ImageObj();
       im.bmp = img;
       im.x = x;
       im.y = y;
       im.width = width;
       im.height = height;
       im.layer = layer;
       imageList.Add(im);
       if (AutomaticRedraw)
       {
         DrawAllGraphics();
         this.Invalidate();
       }
     }
     /// <summary>
     /// Use after adding images with AutomaticRedraw turned off.
     /// </summary>
     public void Redraw()
     {
        DrawAllGraphics();
        this.Invalidate();
     }

    // This returns the index of the image under the click, -1 if none.  It does not know anything about layers just shapes
    public int GetImageFromClick(int  x, int y)
     {
        // go from upper shape to lower shape.  Stopping at first hit.  Since shapes can overlap, need to step
        // through everything.
        for(int i = imageList.Count - 1; i > -1; i--)
        { // the point lies inside the shape: x within its width and y within its height
          if(x > imageList[i].x && x < imageList[i].x + imageList[i].width &&
             y > imageList[i].y && y < imageList[i].y + imageList[i].height)
          {
             return (i);
          }
        }
        return (-1);
     }
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    } 

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // CustomPictureBox
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = "CustomPictureBox";
        this.Size = new System.Drawing.Size(152, 156);
        this.ResumeLayout(false);

    }
    #endregion
  }
}
