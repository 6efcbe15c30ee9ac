/*
 * Stores one control's size hints and four edge attachments, and resolves each edge into a
 * FormAttachment on demand for FormLayout. Each get...Attachment call caches its result in the
 * matching cache field. An edge with no attachment is derived from the opposite edge and the
 * cached size. An edge attached to another control recurses into that control's FormData through
 * the owning layout, so setFormLayout must have been called first and the layout must fill
 * cacheWidth and cacheHeight before edges are read.
 */
using System.Windows.Forms;
using RuntimeException = java.lang.RuntimeException;

namespace com.elrevia.tormelin.gui
{
/**
 * Holds layout and size information for a form controlled object.  For each
 * side of a control (top, left, right, and bottom), the attachment describes
 * how to position the side of the control.  The width and the height of the
 * form control can also be specified as a constraint.  When a width or a
 * height is not specified, the preferred size is used.
 */
public class FormData
{
	public int height;
	public int width;

	public FormAttachment left;
	public FormAttachment right;
	public FormAttachment top;
	public FormAttachment bottom;

	/// <summary>
	/// Child size measured by FormLayout at the start of a pass; edge resolution reads it, and it
	/// is zeroed again after the pass.
	/// </summary>
	public int cacheHeight;
	public int cacheWidth;

	/// <summary>
	/// Per-pass results of the getters; a non-null value is returned as is, so FormLayout nulls all
	/// four before a new pass.
	/// </summary>
	public FormAttachment cacheLeft;
	public FormAttachment cacheRight;
	public FormAttachment cacheTop;
	public FormAttachment cacheBottom;

	public const int LEFT   = 0;
	public const int RIGHT  = 1;
	public const int TOP    = 2;
	public const int BOTTOM = 3;

	/// <summary>
	/// Set while this data recurses into another control; if a chain of attachments leads back
	/// here, every getter returns a fixed fallback instead of recursing again. The one flag covers
	/// all four sides.
	/// </summary>
	public bool isVisited;

	private FormLayout m_layout;

public FormData() : this(-1, -1)
{
}

public FormData(int width, int height)
{
	m_layout			= null;
	this.width			= width;
	this.height			= height;
}

public virtual void setFormLayout(FormLayout l)
{
	m_layout = l;
}

/// <summary>
/// side must be one of the LEFT to BOTTOM constants, otherwise this throws; attaching to a side
/// again replaces the earlier attachment.
/// </summary>
public virtual void attach(int side, FormAttachment fa)
{
	switch (side)
	{
		case FormData.TOP   : top    = fa; break;
		case FormData.LEFT  : left   = fa; break;
		case FormData.BOTTOM: bottom = fa; break;
		case FormData.RIGHT : right  = fa; break;
		default: throw new RuntimeException("Invalid side: " + side);
	}
}

public virtual FormAttachment getBottomAttachment(int spacing)
{
	if (cacheBottom != null)
		return cacheBottom;

	// Reached again through a cycle of control attachments: fall back to cacheHeight from the
	// origin so the recursion ends.
	if (isVisited)
		return cacheBottom = new FormAttachment(0, cacheHeight);

	if (bottom == null)
	{
		if (top == null)
			return cacheBottom = new FormAttachment(0, cacheHeight);
		// Only the top is attached, so the bottom is the top plus this control's height.
		return cacheBottom = getTopAttachment(spacing).plus(cacheHeight);
	}

	Control c = bottom.control;
	// An attachment without a control is already final and is cached as given.
	if (c == null)
		return cacheBottom = bottom;

	isVisited = true;

	FormData data = m_layout.getLayoutData(c);
	FormAttachment p = data.getBottomAttachment(spacing);
	FormAttachment q, r;

	switch (bottom.alignment)
	{
		case FormData.BOTTOM:
			cacheBottom = p.plus(bottom.offset);
			break;
		// Alignment 4: r is the other control's top-to-bottom span, and half of r minus this
		// height is taken off its bottom, which centres this control on that span.
		case 4:
			q = data.getTopAttachment(spacing);
			r = p.minus(q);
			cacheBottom = (p.minus(((r.minus(cacheHeight)).divide(2))));
			break;
		// Any other alignment puts this bottom at the other control's top plus the offset, less
		// spacing.
		default:
			FormAttachment f = data.getTopAttachment(spacing);
			cacheBottom = f.plus(bottom.offset - spacing);	
			break;
	}

	isVisited = false;

	return cacheBottom;
}

public virtual FormAttachment getLeftAttachment(int spacing)
{
	if (cacheLeft != null)
		return cacheLeft;

	if (isVisited)
		return cacheLeft = new FormAttachment(0, 0);

	if (left == null)
	{
		if (right == null)
			return cacheLeft = new FormAttachment(0, 0);
		// Only the right edge is attached, so the left is the right minus the cached width.
		return cacheLeft = getRightAttachment(spacing).minus(cacheWidth);
	}

	Control c = left.control;
	if (c == null)
		return cacheLeft = left;

	isVisited = true;

	FormData data = m_layout.getLayoutData(c);
	FormAttachment p = data.getLeftAttachment(spacing);
	FormAttachment q, r;

	switch (left.alignment)
	{
		case FormData.LEFT:
			cacheLeft = p.plus(left.offset);
			break;
		case 4:
			q = data.getRightAttachment(spacing);
			r = q.minus(p);
			cacheLeft = (p.plus(((r.minus(cacheWidth)).divide(2))));
			break;
		// Any other alignment puts this left edge at the other control's right edge plus the
		// offset and spacing.
		default:
			FormAttachment f = data.getRightAttachment(spacing);
			cacheLeft = f.plus(left.offset + spacing);
			break;
	}

	isVisited = false;

	return cacheLeft;
}

public virtual FormAttachment getRightAttachment(int spacing)
{
	if (cacheRight != null)
		return cacheRight;
	
	if (isVisited)
		return cacheRight = new FormAttachment(0, cacheWidth);

	if (right == null)
	{
		if (left == null)
			return cacheRight = new FormAttachment(0, cacheWidth);
		return cacheRight = getLeftAttachment(spacing).plus(cacheWidth);
	}

	Control c = right.control;
	if (c == null)
		return cacheRight = right;

	isVisited = true;

	FormData data = m_layout.getLayoutData(c);
	FormAttachment p = data.getRightAttachment(spacing);
	FormAttachment q, r;

	switch (right.alignment)
	{
		case FormData.RIGHT:
			cacheRight = p.plus(right.offset);
			break;
		case 4:
			q = data.getLeftAttachment(spacing);
			r = p.minus(q);
			cacheRight = (p.minus(((r.minus(cacheWidth)).divide(2))));
			break;
		default:
			FormAttachment f = data.getLeftAttachment(spacing);
			cacheRight = f.plus(right.offset - spacing);
			break;
	}

	isVisited = false;

	return cacheRight;
}

public virtual FormAttachment getTopAttachment(int spacing)
{
	if (cacheTop != null)
		return cacheTop;

	if (isVisited)
		return cacheTop = new FormAttachment(0, 0);

	if (top == null)
	{
		if (bottom == null)
			return cacheTop = new FormAttachment(0, 0);
		return cacheTop = getBottomAttachment(spacing).minus(cacheHeight);
	}

	Control c = top.control;
	if (c == null)
		return cacheTop = top;

	isVisited = true;

	FormData data = m_layout.getLayoutData(c);
	FormAttachment p = data.getTopAttachment(spacing);
	FormAttachment q, r;

	switch (top.alignment)
	{
		case FormData.TOP:
			cacheTop = p.plus(top.offset);
			break;
		case 4:
			q = data.getBottomAttachment(spacing);
			r = q.minus(p);
			cacheTop = (p.plus(((r.minus(cacheHeight)).divide(2))));
			break;
		default:
			FormAttachment f = data.getBottomAttachment(spacing);
			cacheTop = f.plus(top.offset + spacing);
			break;
	}

	isVisited = false;

	return cacheTop;
}

/// <summary>
/// Case-insensitive and trims blanks, so " Top " gives TOP (2); any other name throws.
/// </summary>
public static int parseSide(string v)
{
	string s = v.ToLower().Trim();
	if (s.Equals("top"))
		return FormData.TOP;
	else if (s.Equals("left"))
		return FormData.LEFT;
	else if (s.Equals("bottom"))
		return FormData.BOTTOM;
	else if (s.Equals("right"))
		return FormData.RIGHT;
	throw new RuntimeException("Invalid constraint: " + v);
}

public static string sideName(int constraint)
{
	if (constraint == FormData.TOP)
		return "top";
	else if (constraint == FormData.BOTTOM)
		return "bottom";
	else if (constraint == FormData.LEFT)
		return "left";
	else if (constraint == FormData.RIGHT)
		return "right";
	throw new RuntimeException("Invalid constraint: " + constraint);
}
}
}
