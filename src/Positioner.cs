/*
 * Converts a pixel size and offset designed for a reference screen into screen pixels and anchors
 * the result left, center or right and top, center or bottom. The reference size swaps to
 * landscape when the screen is wider than tall. Width scales by screen width over reference width,
 * and height and vertical offset keep the image's aspect ratio. Size is fixed at construction,
 * while X and Y read the screen on each access.
 */
using UnityEngine;

public enum HPosition { HLeft, HCenter, HRight }
public enum VPosition { VTop, VCenter, VBottom }
public enum ReferenceImageSize { IPhone, IPhoneRetina, IPad, IPadRetina }

/// <summary>
/// Sources: 
/// http://wiki.unity3d.com/index.php/OnGUI_Scale_Function
/// </summary>
public class Positioner {
	public float referenceHeight;
	public float referenceWidth;
	private float hMul;
	private float vMul;
	private float m_width;
	private float m_height;
	private float m_hOffset;
	private float m_vOffset;
	
	/// <summary>
	/// Static, so every Positioner uses the same reference size.
	/// </summary>
	static ReferenceImageSize referenceImageSize = ReferenceImageSize.IPad;
	
	public Positioner(HPosition hPos, VPosition vPos, int width, int height, int hOffset, int vOffset) {
		//declaring the screen.width and screen.height onto referenceWidth&Height
		float refHeight = 0;
		float refWidth = 0;
		switch (referenceImageSize) {
		case ReferenceImageSize.IPhone:
			refWidth = 320f;
			refHeight = 480f;
			break;
		case ReferenceImageSize.IPhoneRetina:
			refWidth = 640f;
			refHeight = 960f;	
			break;
		case ReferenceImageSize.IPad:
			refWidth = 768f;
			refHeight = 1024f;	
			break;
		case ReferenceImageSize.IPadRetina:
			refWidth = 1536f;
			refHeight = 2048f;	
			break;
		}
		
		// In landscape the reference dimensions swap, so IPad's 768 by 1024 becomes 1024 wide.
		if(Screen.width > Screen.height) {
			referenceWidth = refHeight;
			referenceHeight = refWidth;
		} else {
			referenceWidth = refWidth;
			referenceHeight = refHeight;
		}
		
		// A 100 by 50 image on a 1536-wide portrait screen with the IPad reference of 768 gets
		// width 200 and height 100.
		m_width = width * Screen.width / referenceWidth;
		m_height = m_width / width * height;
		m_hOffset = hOffset * Screen.width / referenceWidth;
		// The vertical offset uses the width's scale factor, not the screen height.
		m_vOffset = vOffset * (m_width / width);
		switch (hPos) {
		case HPosition.HLeft:
			hMul = 0;
			break;
		case HPosition.HCenter:
			hMul = 0.5f;
			break;
		case HPosition.HRight:
			hMul = 1;
			break;
		}
		switch (vPos) {
		case VPosition.VTop:
			vMul = 0;
			break;
		case VPosition.VCenter:
			vMul = 0.5f;
			break;
		case VPosition.VBottom:
			vMul = 1;
			break;
		}
	}
	public Positioner(HPosition hPos, VPosition vPos, int width, int height) : this(hPos, vPos, width, height, 0, 0) {}
	
	public int X {
		get {
			// Subtracting the width times the same factor keeps the anchor inside the screen;
			// centered on a 1536 screen with width 200, X is 768 - 100 = 668 plus the offset.
			return (int)(Screen.width * hMul - Width * hMul + m_hOffset);
		}
	}
	
	public int Y {
		get {
			return (int)(Screen.height * vMul - Height * vMul + m_vOffset);
		}
	}
	
	public int Width {
		get {
			return (int)m_width;
		}
	}
	
	public int Height {
		get {
			return (int)m_height;
		}
	}
	
	public int RightPos {
		get {
			return Width + X;
		}
	}
}
