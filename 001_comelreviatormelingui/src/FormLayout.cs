/*
 * Lays out the direct children of one container from comma-separated constraints of the form
 * name.side=spec. reset maps child names to controls and parses the constraints into one FormData
 * per named control. layout then measures every child and resolves each FormData's four edges, and
 * either sets child bounds or, when only measuring, keeps the largest width and height any child
 * needs. Edge caches live in the FormData objects and are valid only inside a single layout call.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using RuntimeException = java.lang.RuntimeException;

namespace com.elrevia.tormelin.gui
{
public class FormLayout
{
	public int marginWidth;
	public int marginHeight;
	public int spacing;

	/// <summary>
	/// Maps each Control to its FormData; m_nameMap maps a child's Name to the Control for parsing.
	/// reset clears both.
	/// </summary>
	private Hashtable m_controlData;
	private Hashtable m_nameMap;
	private Control    m_control;
	private string    m_constraints;


public FormLayout()
{
	marginWidth  = 0;
	marginHeight = 0;
	spacing      = 0;
	m_controlData = new Hashtable();
	m_nameMap     = new Hashtable();
	m_control     = null;
	m_constraints = null;
}

public virtual void setMargin(int margin)
{
	marginWidth = marginHeight = margin;
}

/// <summary>
/// Works on the difference r of the bottom and top edges. When r's numerator is zero, the needed
/// height follows from the offsets alone, by cases on q's fraction; otherwise r.solveY gets the
/// child's cached height, which must be set beforehand.
/// </summary>
public virtual int computeHeight(FormData data)
{
	FormAttachment p = data.getTopAttachment(spacing);
	FormAttachment q = data.getBottomAttachment(spacing);
	FormAttachment r = q.minus(p);

	if (r.numerator == 0)
	{
		if (q.numerator == 0)
			return q.offset;
		if (q.numerator == q.denominator)
			return -p.offset;
		if (q.offset <= 0)
			return -p.offset * p.denominator / q.numerator;
		int n = q.denominator - q.numerator;
		return (q.denominator * q.offset / n);		
	}

	return r.solveY(data.cacheHeight);
}

/// <summary>
/// Measures without moving anything, starting from size 0, then adds each margin twice: with margin
/// 5, a 100x40 extent becomes 110x50.
/// </summary>
public virtual Point computeSize(
	Control composite,
	int wHint,
	int hHint,
	bool flushCache)
{
	FormLayout self  = this;

	Point extent = self.layout(composite, false, 0, 0, 0, 0, flushCache);
	extent.X += marginWidth  * 2;
	extent.Y += marginHeight * 2;
	
	return extent;
}

/// <summary>
/// Creates FormData on first sight, with both hints -1, so children absent from the constraints
/// still get an entry before their edges are read.
/// </summary>
public virtual Size computeSize(Control control, bool flushCache)
{
	FormData data = getLayoutData(control);
	if (data == null)
	{
		FormLayout self  = this;

		self.setLayoutData(control, data = new FormData());
		data.setFormLayout(this);
	}
	return getPreferredSize(control, data.width, data.height, flushCache);
}

public virtual int computeWidth(FormData data)
{
	FormAttachment p = data.getLeftAttachment(spacing);
	FormAttachment q = data.getRightAttachment(spacing);
	FormAttachment r = q.minus(p);
	
	if (r.numerator == 0)
	{
		if (q.numerator == 0)
			return q.offset;
		if (q.numerator == q.denominator)
			return -p.offset;
		if (q.offset <= 0)
			return -p.offset * p.denominator / p.numerator;
		int n = q.denominator - q.numerator;
		return (q.denominator * q.offset / n);	
	}

	return r.solveY(data.cacheWidth);
}

public virtual void performLayout()
{
	FormLayout self = this;

	if (m_control == null)
		return;
	self.layout(m_control, true);
}

/// <summary>
/// Insets the client area by the margins, clamped at zero: a 200x100 client with margin 10 gives
/// origin (10,10) and area 180x80; with margin 60 the height becomes 0.
/// </summary>
private void layout(Control composite, bool flushCache)
{
	FormLayout self = this;

	Point origin = new Point(0, 0);
	Size size = composite.ClientSize;

	int x = origin.X + marginWidth;
	int y = origin.Y + marginHeight;
	int width  = Math.Max(0, size.Width  - 2 * marginWidth );
	int height = Math.Max(0, size.Height - 2 * marginHeight);

	self.layout(composite, true, x, y, width, height, flushCache);
}

/// <summary>
/// Measures from a zero size, so the result is the largest extent any child needs; unlike
/// computeSize, no margins are added.
/// </summary>
public virtual Point getPreferredSize(Control composite)
{
	FormLayout self = this;

	Point origin = new Point(0, 0);
	Size size = composite.ClientSize;

	int x = origin.X + marginWidth;
	int y = origin.Y + marginHeight;
	int width  = Math.Max(0, size.Width  - 2 * marginWidth );
	int height = Math.Max(0, size.Height - 2 * marginHeight);

	return self.layout(composite, false, x, y, 0, 0, true);
}

/// <summary>
/// Runs four passes over the children in enumeration order. The first stores each child's size and
/// clears its cached edges, so every child is measured before any edge refers to it.
/// </summary>
private Point layout(
	Control composite,
	bool move,
	int x, int y,
	int width, int height,
	bool flushCache)
{
	Control.ControlCollection children = composite.Controls;
	IEnumerator enum_ = children.GetEnumerator();

	Control child;
	Size size;
	FormData data;
	int i;
	Rectangle[] bounds;

	while(enum_.MoveNext())
	{
		child = (Control)enum_.Current;
		size = computeSize(child, flushCache);

		data = getLayoutData(child);
		data.cacheWidth = size.Width;
		data.cacheHeight = size.Height;
		data.cacheLeft = data.cacheRight = data.cacheTop = data.cacheBottom = null;
	}

	bounds = null;
	i = 0;
	enum_.Reset();
	while(enum_.MoveNext())
	{
		child = (Control)enum_.Current;
		data = getLayoutData(child);

		if (move)
		{
			// Edges are solved against the area size and shifted by its origin; right minus left
			// and bottom minus top give the child's size.
			int left   = data.getLeftAttachment  (spacing).solveX(width);
			int top    = data.getTopAttachment   (spacing).solveX(height);
			int right  = data.getRightAttachment (spacing).solveX(width);
			int bottom = data.getBottomAttachment(spacing).solveX(height);
			if (bounds == null)
				bounds = new Rectangle[composite.Controls.Count];
			bounds[i] = new Rectangle(x + left, y + top, right - left, bottom - top);
		}
		else
		{
			width  = Math.Max(computeWidth (data), width );
			height = Math.Max(computeHeight(data), height);
		}

		i++;
	}

	// Clears the per-pass caches so the next call resolves everything from scratch.
	enum_.Reset();
	while(enum_.MoveNext())
	{
		child = (Control)enum_.Current;
		data = getLayoutData(child);
		data.cacheWidth = data.cacheHeight = 0;
		data.cacheLeft = data.cacheRight = data.cacheTop = data.cacheBottom = null;
	}

	// Bounds are applied only after every edge is resolved; bounds[i] matches the i-th child
	// because both passes follow the same enumerator order.
	if (move)
	{
		i = 0;
		enum_.Reset();
		while(enum_.MoveNext())
		{
			child = (Control)enum_.Current;
			child.Bounds = bounds[i];
			i++;
		}
	}

	return new Point(width, height);
}

public virtual FormData getLayoutData(object control)
{
	return (FormData)m_controlData[control];
}

private void setLayoutData(object control, FormData data)
{
	m_controlData[control] = data;
}

/// <summary>
/// A hint of -1 means that axis takes UIUtils' preferred size: hints (80, -1) on a control
/// preferring 60x20 give 80x20.
/// </summary>
public virtual Size getPreferredSize(Control control, int wHint, int hHint, bool flushCache)
{
	if (wHint == -1 || hHint == -1)
	{
		Size prefSize = UIUtils.getPreferredSize(control);
		int widthHint  = wHint;
		int heightHint = hHint;
		if (wHint == -1) widthHint  = prefSize.Width;
		if (hHint == -1) heightHint = prefSize.Height;
		return new Size(widthHint, heightHint);
	}

	return new Size(wHint, hHint);
}

/// <summary>
/// Binds the container, rebuilds the name map from its direct children (a later child with the same
/// Name replaces an earlier one) and reparses the constraints into fresh FormData.
/// FormLayoutEngine.OnLayout reaches this through setControl on every layout.
/// </summary>
private void reset(Control root, string constraints)
{
	FormLayout self = this;

	m_control     = root;
	m_constraints = constraints;

	m_controlData.Clear();
	m_nameMap.Clear();

	if (root != null)
	{
		IEnumerator enum_ = root.Controls.GetEnumerator();
		Control child;
		while(enum_.MoveNext())
		{
			child =(Control)enum_.Current;
			m_nameMap[child.Name] = child;
		}
	}
	self.setConstraintData(constraints);
}

public virtual void setConstraints(string constraints)
{
	FormLayout self = this;

	self.reset(m_control, constraints);
}

public virtual void setControl(Control control)
{
	FormLayout self = this;

	self.reset(control, m_constraints);
}

/// <summary>
/// Parses text such as "ok.left=form.left+10, ok.width=80". Empty pieces are skipped, and each
/// constraint needs exactly one '=' and one '.' before it, or it throws. A constraint naming a
/// control that getControl cannot find is dropped.
/// </summary>
private void setConstraintData(string constraints)
{
	FormLayout self = this;

	if (m_control == null)
		return;
	if (constraints == null)
		return;	
	
	string s = constraints;
	string[] tokens;
	string[] st;
	
	foreach (string c in s.Split(new char[]{','}))
	{
		s = c.Trim();
		if (s.Length == 0)
			continue;
		tokens = s.Split(new char[]{'='});
		if (tokens.Length != 2)
			throw new RuntimeException("invalid constraint: " + s);

		string left  = tokens[0];
		string right = tokens[1];

		st = left.Split(new char[]{'.'});
		if (st.Length != 2)
			throw new RuntimeException("invalid constraint: " + s);
		string controlName = st[0].Trim();

		Control control = self.getControl(controlName);
		if (control != null)
		{
			FormData data = getLayoutData(control);
			if (data == null)
			{
				data = new FormData();
				data.setFormLayout(this);
				self.setLayoutData(control, data);
			}

			// Only exact lowercase width and height set size hints; other names go to parseSide.
			// The text after '=' counts as a form attachment only if it begins with form. as
			// written.
			if (st[1].Equals("width"))
				data.width = int.Parse(right);
			else if (st[1].Equals("height"))
				data.height = int.Parse(right);
			else
			{
				FormAttachment attachment = null;
				int side = FormData.parseSide(st[1]);
				if (right.StartsWith("form."))
					attachment = self.parseForm(right);
				else
					attachment = self.parseControl(right);
				data.attach(side, attachment);
			}
		}
	}
}

/// <summary>
/// Splits at the first '.' and at the first '+', or at the first '-' if there is no '+', keeping
/// the sign: "form.50%+10" gives [form, 50%, +10] and "ok.right" gives [ok, right]. A spec with no
/// '.' throws.
/// </summary>
private	string[] parseSpec(string spec)
{
	int i = spec.IndexOf('.');
	int j = spec.IndexOf('+');
	
	if (j < 0)
		j = spec.IndexOf('-');
	
	if (i < 0)
		throw new RuntimeException("Invalid constraint: " + spec);
	
	if (j < 0)
	{
		string[] ss = new string[2];
		ss[0] = spec.Substring(0, i);
		ss[1] = spec.Substring(i + 1);
		return ss;
	}
	
	string[] ss3 = new string[3];
	ss3[0] = spec.Substring(0, i);
	ss3[1] = spec.Substring(i + 1, j - (i + 1));
	ss3[2] = spec.Substring(j);
	return ss3;
}


/// <summary>
/// Maps top and left to 0/100, bottom and right to 100/100, "30%" to 30/100 and "1/3" to 1/3, with
/// the signed offset as the third argument: "form.50%+10" becomes (50, 100, 10).
/// </summary>
private FormAttachment parseForm(string right)
{
	FormLayout self = this;

	string[] ss = self.parseSpec(right);
	string s = "";
	string s1 = "0";

	switch(ss.Length)
	{
		case 2:
			s = ss[1];
			s1 = "0";
			break;
		case 3:
			s = ss[1];
			s1 = ss[2];
			break;
		default:
			throw new RuntimeException("invalid constraint: " + right);
	}
	
	int i = int.Parse(s1);
	s = (s).ToLower().Trim();

	if (s.Equals("top"))
		return new FormAttachment(0, 100, i);
	if (s.Equals("bottom"))
		return new FormAttachment(100, 100, i);
	if (s.Equals("left"))
		return new FormAttachment(0, 100, i);
	if (s.Equals("right"))
		return new FormAttachment(100, 100, i);
	if (s.EndsWith("%"))
	{
		int n = int.Parse(s.Substring(0, s.Length - 1));
		return new FormAttachment(n, 100, i);
	}
	if (s.IndexOf("/") > 0)
	{
		string[] st = s.Split(new char[]{'/'});
		if (st.Length != 2)
			throw new RuntimeException("invalid constraint: " + right);
		int j = int.Parse(st[0]);
		int k = int.Parse(st[1]);
		return new FormAttachment(j, k, i);
	}
	else
	{
		throw new RuntimeException("invalid constraint: " + right);
	}
}

/// <summary>
/// "ok.left+5" gives the control ok, offset 5 and FormAttachment.parseConstraint("left"); an
/// unknown name yields FormAttachment(0).
/// </summary>
private FormAttachment parseControl(string right)
{
	FormLayout self = this;

	string[] ss = self.parseSpec(right);

	string s = "";
	string s1 = "";
	string s2 = "0";

	switch(ss.Length)
	{
		case 2:
			s = ss[0];
			s1= ss[1];
			s2= "0";
			break;
		case 3:
			s = ss[0];
			s1= ss[1];
			s2= ss[2];
			break;
		default:
			throw new RuntimeException("invalid constraint: " + right);
	}

	Control control = self.getControl(s);
	if (control != null)
	{
		int i = int.Parse(s2);
		s1 = s1.ToLower().Trim();
		int j = FormAttachment.parseConstraint(s1);
		return new FormAttachment(control, i, j);
	}
	return new FormAttachment(0);
}

/// <summary>
/// A name missing from the bound container's children throws when
/// FormLayoutEngine.CHECK_FOR_EXISTING_CONTROLS is set; otherwise it is logged and null is
/// returned.
/// </summary>
private Control getControl(string name)
{
	Control item = (Control)m_nameMap[name];
	if (item == null)
	{
		if (FormLayoutEngine.CHECK_FOR_EXISTING_CONTROLS)
			throw new RuntimeException("Control not found: " + name);
		Debug.debug("Control not found: " + name);
	}
	return item;
}

}
}
