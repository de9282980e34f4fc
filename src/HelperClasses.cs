/*
 * Immediate-mode GUI widgets load a texture from Resources and place it with a Positioner, which
 * scales the texture size and offsets from a reference resolution to the current screen.
 * ImageButton draws a borderless button with separate normal and pressed images, ImageView draws a
 * single image, and ImageNumber draws a two-digit number from per-digit textures. Their drawing
 * methods call GUI functions, so they run inside OnGUI.
 */
using UnityEngine;

public class ImageButton {
    public Positioner position;
    private GUIStyle m_style;
    private Texture2D imageTexture;
    
    public ImageButton(string imageName, string imageClicked, HPosition hPos, VPosition vPos) : this(imageName, imageClicked, hPos, vPos, 0, 0) { }
    public ImageButton(string imageName, string imageClicked, HPosition hPos, VPosition vPos, int hOffSet, int vOffset) {
        // Borders and padding are zeroed so the background texture fills the whole button
        // rectangle.
        m_style = new GUIStyle();
        m_style.border.left = 0;
        m_style.border.right = 0;
        m_style.border.top = 0;
        m_style.border.bottom = 0;
        m_style.padding.left = 0;
        m_style.padding.right = 0;
        m_style.padding.top = 0;
        m_style.padding.bottom = 0;
        imageTexture = (Texture2D)Resources.Load (imageName);
        m_style.normal.background = imageTexture;
        m_style.active.background = (Texture2D)Resources.Load (imageClicked);
        // The size comes from the normal image only, and the pressed image is drawn in the same
        // rectangle.
        position = new Positioner (hPos, vPos, imageTexture.width, imageTexture.height, hOffSet, vOffset);
    }

    public bool Button() {
        // Returns true on the OnGUI pass in which the button is clicked; the empty label leaves
        // only the background image.
        return GUI.Button (new Rect (position.X, position.Y, position.Width, position.Height), string.Empty, m_style);
    }
}

public class ImageNumber : MonoBehaviour {
    public Positioner position1;
    public Positioner position2;
    private Texture2D imageTexture1;    
    private Texture2D imageTexture2;
    private HPosition m_hPos;
    private VPosition m_vPos;
    private int m_hOffset;
    private int m_vOffset;
    
    public ImageNumber(HPosition hPos, VPosition vPos) : this(hPos, vPos, 0, 0) { }
    public ImageNumber(HPosition hPos, VPosition vPos, int hOffset, int vOffset) {
        this.m_hPos = hPos;
        this.m_vPos = vPos;
        this.m_hOffset = hOffset;
        this.m_vOffset = vOffset;
    }
    
    /// <summary>
    /// The number is split into tens and units, and textures named n plus the digit are loaded; 47
    /// loads n4 and n7, while 123 gives a tens part of 12 and loads n12.
    /// </summary>
    public void Number(int number) {
        imageTexture1 = (Texture2D)Resources.Load ("n" + (number / 10));
        imageTexture2 = (Texture2D)Resources.Load ("n" + (number % 10));

        position1 = new Positioner (m_hPos, m_vPos, imageTexture1.width, imageTexture1.height, m_hOffset, m_vOffset);
        // The second digit is offset by the first digit's width less 5, in reference pixels that
        // Positioner scales to the screen.
        position2 = new Positioner (m_hPos, m_vPos, imageTexture2.width, imageTexture2.height, m_hOffset + imageTexture1.width - 5, m_vOffset);
        
        // Both positioners are rebuilt on every call, so the digit layout follows the current
        // screen size.
        GUI.DrawTexture (new Rect (position1.X, position1.Y, position1.Width, position1.Height), imageTexture1);
        GUI.DrawTexture (new Rect (position2.X, position2.Y, position2.Width, position2.Height), imageTexture2);
    }
}
/// <summary>
/// Width and height are fixed at construction, while X and Y re-read the screen size on each
/// access.
/// </summary>
public class ImageView {
    public Positioner position;
    private Texture2D imageTexture;
    
    public ImageView(string imageName, HPosition hPos, VPosition vPos) : this(imageName, hPos, vPos, 0, 0) { }
    public ImageView(string imageName, HPosition hPos, VPosition vPos, int hOffset, int vOffset) {	
        imageTexture = (Texture2D)Resources.Load (imageName);
        position = new Positioner (hPos, vPos, imageTexture.width, imageTexture.height, hOffset, vOffset);
    }
    
    public void Image() {
        GUI.DrawTexture (new Rect (position.X, position.Y, position.Width, position.Height), imageTexture);
    }
}
