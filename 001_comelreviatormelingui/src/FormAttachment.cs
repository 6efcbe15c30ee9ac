/*
 * Describes one side of a control's position in one of two ways. It can be a linear function y =
 * (numerator/denominator)x + offset of the parent's size, or an offset from another control's edge
 * picked by an alignment constant. Helpers combine fractions into reduced results, solveX and
 * solveY evaluate and invert the function, and parseConstraint and constraintName convert between
 * alignment constants and their lower-case names.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{
    public class FormAttachment
    {
        /// <summary>
        /// Alignment codes: DEFAULT is -1 and the others run from 0 to 4. constraintName gives
        /// their names.
        /// </summary>
        public const int DEFAULT = -1;
        public const int LEFT = 0;
        public const int RIGHT = 1;
        public const int TOP = 2;
        public const int BOTTOM = 3;
        public const int CENTER = 4;

        /// <summary>
        /// A fraction of the parent size; with the default denominator of 100, the numerator reads
        /// as a percentage.
        /// </summary>
        public int numerator;
        public int denominator;
        public int offset;
        public Control control;
        public int alignment;

        /// <summary>
        /// Leaves numerator and offset at zero with denominator 100, which is position 0.
        /// </summary>
        public FormAttachment()
        {
            denominator = 100;
        }
        public FormAttachment(int numerator) : this(numerator, 100, 0)
        {
        }

        public FormAttachment(int numerator, int offset) : this(numerator, 100, offset)
        {
        }
        /// <summary>
        /// A zero denominator is rejected by dividing by it, which throws DivideByZeroException
        /// while the field still holds the default 100.
        /// </summary>
        public FormAttachment(int numerator, int denominator, int offset)
        {
            this.denominator = 100;
            if (denominator == 0)
                denominator = 5 / denominator;
            this.numerator = numerator;
            this.denominator = denominator;
            this.offset = offset;
        }
        public FormAttachment(Control control) : this(control, 0, DEFAULT)
        {
        }
        public FormAttachment(Control control, int offset) : this(control, offset, DEFAULT)
        {
        }
        public FormAttachment(Control control, int offset, int alignment)
        {
            denominator = 100;
            this.control = control;
            this.offset = offset;
            this.alignment = alignment;
        }
        /// <summary>
        /// Divides the whole function by v. The denominator is multiplied by v and the offset is
        /// divided with integer truncation, so 50/100 + 7 divided by 2 gives 50/200 + 3. The
        /// fraction is not reduced.
        /// </summary>
        public virtual FormAttachment divide(int v)
        {
            return new FormAttachment(numerator, denominator * v, offset / v);
        }

        /// <summary>
        /// Euclid's algorithm on absolute values, with the larger value moved into m first. For
        /// example, (8, 2) gives 8 % 2 = 0 and returns 2. The result is 0 only when both inputs are
        /// 0.
        /// </summary>
        public virtual int getGCD(int m, int n)
        {
            m = Math.Abs(m);
            n = Math.Abs(n);
            int temp;
            if (m < n)
            {
                temp = m;
                m = n;
                n = temp;
            }
            while (n != 0)
            {
                temp = m % n;
                m = n;
                n = temp;
            }
            return m;
        }

        /// <summary>
        /// Subtracts over a common denominator, then reduces. 1/2 minus 1/4 gives (1*4 - 2*1)/8 =
        /// 2/8, reduced by 2 to 1/4. Equal fractions give 0/1, since the gcd is then the
        /// denominator. Offsets subtract, and control and alignment are not carried over.
        /// </summary>
        public virtual FormAttachment minus(FormAttachment attachment)
        {
            FormAttachment result = new FormAttachment();
            result.numerator = (numerator * attachment.denominator) - (denominator * attachment.numerator);
            result.denominator = denominator * attachment.denominator;
            int gdc = getGCD(result.denominator, result.numerator);
            result.numerator = result.numerator / gdc;
            result.denominator = result.denominator / gdc;
            result.offset = offset - attachment.offset;
            return result;
        }

        public virtual FormAttachment minus(int v)
        {
            return new FormAttachment(numerator, denominator, offset - v);
        }

        /// <summary>
        /// Works like minus but adds: 1/2 plus 1/4 gives (1*4 + 2*1)/8 = 6/8, reduced by 2 to 3/4.
        /// </summary>
        public virtual FormAttachment plus(FormAttachment attachment)
        {
            FormAttachment result = new FormAttachment();
            result.numerator = (numerator * attachment.denominator) + (denominator * attachment.numerator);
            result.denominator = denominator * attachment.denominator;
            int gdc = getGCD(result.denominator, result.numerator);
            result.numerator = result.numerator / gdc;
            result.denominator = result.denominator / gdc;
            result.offset = offset + attachment.offset;
            return result;
        }

        public virtual FormAttachment plus(int v)
        {
            return new FormAttachment(numerator, denominator, offset + v);
        }

        /// <summary>
        /// Uses integer division before adding the offset. 50/100 at v = 200 with offset 10 gives
        /// 100 + 10 = 110.
        /// </summary>
        public virtual int solveX(int v)
        {
            return ((numerator * v) / denominator) + offset;
        }

        /// <summary>
        /// Inverse of solveX: 110 with 50/100 and offset 10 gives (100 * 100) / 50 = 200. A zero
        /// numerator throws DivideByZeroException.
        /// </summary>
        public virtual int solveY(int v)
        {
            return ((v - offset) * denominator) / numerator;
        }

        /// <summary>
        /// Fraction attachments print as the function, such as y = (50/100)x + 10 or y = (50/100)x
        /// - 10. Control attachments print as name.alignment/offset.
        /// </summary>
        public override String ToString()
        {
            if (control == null)
            {
                String n = (control == null) ? (String) new java.lang.StringBuffer().append(numerator).append("/").append(denominator).ToString() : control.ToString();
                return (String) new java.lang.StringBuffer().append("y = (").append(n).append(
                        (offset < 0) ? (String) new java.lang.StringBuffer().append(")x - ").append(-offset).ToString()
                               : (String) new java.lang.StringBuffer().append(")x + ").append(offset).ToString()).ToString();
            }
            else
                return (String) new java.lang.StringBuffer().append(control.Name).append(".").append(constraintName(alignment)).append("/").append(offset).ToString();
        }

        /// <summary>
        /// Matching ignores case and surrounding spaces; any other text throws a RuntimeException
        /// naming the input.
        /// </summary>
        public static int parseConstraint(String v)
        {
            String val = v.ToLower().Trim();
            if (val.Equals("top"))
                return TOP;
            else if (val.Equals("left"))
                return LEFT;
            else if (val.Equals("center"))
                return CENTER;
            else if (val.Equals("bottom"))
                return BOTTOM;
            else if (val.Equals("right"))
                return RIGHT;
            else if (val.Equals("default"))
                return DEFAULT;
            else
                throw new java.lang.RuntimeException((String) new java.lang.StringBuffer().append("Invalid constraint: ").append(v).ToString());
        }

        /// <summary>
        /// Inverse of parseConstraint; a code outside the six constants throws a RuntimeException.
        /// </summary>
        public static String constraintName(int constraint)
        {
            if (constraint == TOP)
                return "top";
            else if (constraint == BOTTOM)
                return "bottom";
            else if (constraint == LEFT)
                return "left";
            else if (constraint == RIGHT)
                return "right";
            else if (constraint == CENTER)
                return "center";
            else if (constraint == DEFAULT)
                return "default";
            else
                throw new java.lang.RuntimeException((String) new java.lang.StringBuffer().append("Invalid constraint: ").append(constraint).ToString());
        }
    }
}
