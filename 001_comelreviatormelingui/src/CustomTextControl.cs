/*
 * Binds one item property to a rich text box and converts the edited text back into that
 * property's type. setControlValue looks the property up and shows its display value. On the init
 * call it also records the baseline text and hooks the key and focus events. doUpdateOfValue
 * compares the box against that baseline; with doChange it parses the text by property kind and
 * writes it through setValue, turning any failure into a BasicClientException. Keystrokes mark the
 * control dirty, and losing focus pushes the raw text to the workflow listener.
 */
namespace com.elrevia.tormelin.gui {
    using com.elrevia.tormelin.gui.model;
    
    using com.tormelin;
    
    using com.tormelin.util;
    using BasicClientException = com.elrevia.tormelin.gui.model.BasicClientException;
    
    using java.text;
    
    
    using com.ms.vjsharp.cor;
    
    using System.Windows.Forms;
    
    // * CustomTextControl is the model for a TormeLinTextField.
    // * @see TormeLinTextField
    // *-
    public class CustomTextControl : CustomControl {
        private static string EMPTY = "";
        /// <summary>
        /// One formatter per control; both parse helpers lock it because they set a mode on it
        /// before each parse.
        /// </summary>
        private NumberFormat m_format = NumberFormat.getInstance();
        
        private bool m_multiLine = false;
        
        /// <summary>
        /// Baseline that doUpdateOfValue compares against; only an init call to setControlValue
        /// replaces it.
        /// </summary>
        private string m_initText = EMPTY;
        /// <summary>
        /// Set by any key press, and by doUpdateOfValue when the text differs from the baseline. It
        /// answers doUpdateOfValue on its own while the box has focus and no write is asked.
        /// </summary>
        private bool m_isDirty = false;
        /// <summary>
        /// Property found by the last setControlValue. It is kept even when null, so focus_Lost
        /// skips notifying when the item type lacks the property.
        /// </summary>
        private Property m_currentProp = null;
        
        public CustomTextControl(bool multiLine)
            : base() {
            this.m_multiLine = multiLine;
            this.setControl(new TormeLinRichTextBox());
            if (this.m_multiLine) {
                TormeLinRichTextBox tf = ((TormeLinRichTextBox)this.getControl());
                tf.Multiline = true;
                tf.ScrollBars = RichTextBoxScrollBars.Vertical;
                // With AcceptsTab off, Tab moves focus out of the box instead of inserting a tab
                // character, in both modes.
                tf.AcceptsTab = false;
                tf.WordWrap = true;
            } else {
                TormeLinRichTextBox tf = ((TormeLinRichTextBox)this.getControl());
                tf.Multiline = false;
                tf.AcceptsTab = false;
                tf.WordWrap = false;
            }
        }
        
        public override void updateControlValue(ViewMember it, object val) {
            if (this.isPropertyControl()) {
                // A null value leaves the current text in place rather than clearing it.
                if (val != null)
                    ((TormeLinRichTextBox)this.getControl()).Text = val.ToString();
            }
        }
        
        [JavaFlags(4)]
        public override void setControlValue(ViewMember it, bool init) {
            TormeLinRichTextBox tf = ((TormeLinRichTextBox)this.getControl());
            if (this.isPropertyControl()) {
                Property p = this.getPropertyOrNull(it.getType(), this.m_propertyName);
                // cache this before returning a the label of a generic type
                m_currentProp = p;
                
                if (p == null) {
                    return;
                }
                
                // Only the init call sets the length limit, clears the dirty flag and attaches the
                // event handlers; later calls just refresh the text.
                if (init) {
                    m_isDirty = false;
                    if (p is TextProperty) {
                        tf.MaxLength = ((TextProperty)p).getMaxLength();
                    }
                    
                    tf.LostFocus += new System.EventHandler(this.focus_Lost);
                    tf.KeyDown += new KeyEventHandler(this.key_Down);
                }
                string text = SDKDisplayNames.getDisplayValue(((TypedResource)it), p.getName());
                tf.Text = text;
                
                if (init) {
                    // The baseline uses the same display formatting as the shown text, so an
                    // untouched box compares equal.
                    this.m_initText = text;
                }
            }
        }
        
        [JavaFlags(4)]
        public override bool doUpdateOfValue(ViewMember it, bool doChange) {
            // While the user is still typing and no write is asked, the keystroke flag answers
            // without comparing any text.
            if (!doChange && this.getControl().Focused) {
                return this.m_isDirty;
            }
            
            if (this.isPropertyControl()) {
                Property v = this.getPropertyOrNull(it.getType(), this.m_propertyName);
                
                if (v == null) {
                    return false;
                }
                
                string str = ((TormeLinRichTextBox)this.getControl()).Text;
                
                // Any difference from the baseline counts as a change, even if it would parse to
                // the same number.
                if (!((TormeLinRichTextBox)this.getControl()).isEqual(this.m_initText)) {
                    if (doChange) {
                        try {
                            // Property kinds not matched below receive the raw, untrimmed text.
                            object val = str;
                            
                            if (v is DoubleProperty) {
                                val = this.getDoubleValueImpl();
                            } else if ((v is IntegerProperty) || (v is ObjectProperty)) {
                                val = java.lang.Integer.valueOf(str.Trim());
                            } else if (v is TimeSpanProperty) {
                                // Whole hours only: " 8 " trims to "8" and becomes an 8-hour span,
                                // while "1.5" fails Integer.valueOf and ends in the catch below.
                                val = TimeSpan.fromHours((double)java.lang.Integer.valueOf(str.Trim()).intValue());
                            } else if (v is LongIntegerProperty) {
                                val = this.getLongValueImpl();
                            }
                            
                            it.setValue(v, val);
                        } catch (System.Exception t) {
                            this.getControl().Focus();
                            throw new BasicClientException(Res.formatKey(ResIDs.INVALID_NUMBER_ERROR_MSG, new object[] { v.getDisplayName() }));
                        }
                    }
                    
                    this.m_isDirty = true;
                    return true;
                }
            }
            this.m_isDirty = false;
            return false;
        }
        
        [JavaFlags(4)]
        public override void setMultiLineAtt(bool value) {
            // Only records the flag; the box was set up for single or multiple lines in the
            // constructor.
            this.m_multiLine = value;
        }
        
        [JavaFlags(4)]
        public virtual void focus_Lost(object sender, System.EventArgs ea) {
            if ((this.m_workflowListener != null) && (this.m_currentProp != null)) {
                // Sends the unparsed text, so listeners see what was typed, not a converted value.
                this.m_workflowListener.propertyChanged(this.m_currentProp, ((TormeLinRichTextBox)this.getControl()).Text);
            }
        }
        
        [JavaFlags(4)]
        public virtual void key_Down(object sender, KeyEventArgs ea) {
            // Any key down, arrows included, marks the control dirty.
            this.m_isDirty = true;
        }
        
        public override void enableUI(bool enabled) {
            base.enableUI(enabled);
            ((TormeLinRichTextBox)this.getControl()).ReadOnly = !(enabled);
        }
        
        [JavaThrownExceptions("1;java/text/ParseException;")]
        private java.lang.Double getDoubleValueImpl() {
            System.String str = this.getSourceText();
            
            System.String source = str;
            
            ParsePosition pos = new ParsePosition(0);
            
            java.lang.Number d = null;
            
            // setParseIntegerOnly changes the shared formatter, so setting the mode and parsing
            // stay together under the lock.
            lock (this.m_format) {
                this.m_format.setParseIntegerOnly(false);
                d = this.m_format.parse(source, pos);
            }
            // Make sure we chewed on the whole thing and didn't stop in
            // the middle.
            if (pos.getIndex() != source.Length) {
                // Reached when parse stopped before the end: with a period as decimal separator,
                // "12.5x" stops at index 4 of 5. Empty text has index 0 and length 0, so it passes
                // this check. Its null result then fails at doubleValue and lands in the caller's
                // catch.
                throw new ParseException(new java.lang.StringBuffer().append("Did not consume all input: ").append(pos.getIndex()).ToString(), pos.getIndex());
            }
            return new java.lang.Double(d.doubleValue());
        }
        
        [JavaThrownExceptions("1;java/text/ParseException;")]
        private java.lang.Long getLongValueImpl() {
            System.String str = this.getSourceText();
            
            System.String source = str;
            
            ParsePosition pos = new ParsePosition(0);
            
            java.lang.Number d = null;
            
            lock (this.m_format) {
                // Integer-only parsing stays off, so "3.7" parses as 3.7 and longValue below
                // truncates it to 3 rather than rejecting it.
                this.m_format.setParseIntegerOnly(false);
                d = this.m_format.parse(source, pos);
            }
            // Make sure we chewed on the whole thing and didn't stop in
            // the middle.
            if (pos.getIndex() != source.Length) {
                throw new ParseException(new java.lang.StringBuffer().append("Did not consume all input: ").append(pos.getIndex()).ToString(), pos.getIndex());
            }
            return new java.lang.Long(d.longValue());
        }
        
        private string getSourceText() {
            // Both parse helpers read the text through this trim, so leading or trailing blanks
            // never stop a full parse.
            return trim(((TormeLinRichTextBox)this.getControl()).Text);
        }
        
        public static string trim(string source) {
            // Strip leading and trailing white space, including non-breaking space 
            // 160 is the character value (in decimal) of non-breaking space.
            int count = source.Length;
            int len = count;
            int st = 0;
            
            // Worked case: for a non-breaking space, a space, "42" and a space, st stops at 2 and
            // len at 4, giving "42". All-blank text runs st up to len and yields an empty string.
            while ((st < len) && shouldTrim(source[st])) {
                st = st + 1;
            }
            while ((st < len) && shouldTrim(source[len - 1])) {
                len = len - 1;
            }
            // Returns the same string instance when nothing was stripped.
            return ((st > 0) || (len < count)) ? source.Substring(st, (len) - (st)) : source;
        }
        
        private static bool shouldTrim(char ch) {
            // Covers the ASCII control characters and the space.
            return (ch <= ' ') || (ch == 160);
        }
    }
}
