using System;


namespace com.elrevia.tormelin.gui.util
{
	
	/// <summary> The CommandLineOptions class encapsualtes
	/// a set of command line arguments passed in to the
	/// main method of an application or applet.  It provides
	/// to methods that determine if a given option exists on
	/// the command line.  For computers with an operating system
	/// that use the hypen ('-') character as a switch indicator,
	/// the '-' character may be omitted when supplying the option
	/// name for either of the methods supplied.
	/// <PRE>
	/// String[] pargs;
	/// hasOption("-a");
	/// hasOption("a");
	/// 
	/// getOptionValue("-u");
	/// getOptionValue("u");
	/// </PRE>
	/// will result in the same 'determinations'.
	/// </summary>
	public class CommandLineOptions
	{
		private Hashtable m_options;
		private java.util.Vector m_args;
		private const System.String HYPHEN = "-";
		private static readonly System.Object NULL_OBJECT = new System.Object();
		
		public CommandLineOptions()
		{
			m_options = new Hashtable();
			m_args = new java.util.Vector();
		}
		public virtual System.String getOptionValue(System.String name)
		{
			// NULL_OBJECT marks an option that was given without a value, so it exists but has no
			// string to return.
			System.Object v = m_options.get(name);
			if (v == null || (System.Object) v == NULL_OBJECT)
				return null;
			return (System.String) v;
		}
		public virtual bool hasOption(System.String name)
		{
			// A valueless option is stored as NULL_OBJECT rather than null, so it still counts as
			// present here.
			return m_options.get(name) != null;
		}
		public virtual System.String[] getNonOptionArguments()
		{
			int len = m_args.size();
			System.String[] args = new System.String[len];
			m_args.copyInto(args);
			return args;
		}
		public virtual void  parseArgs(System.String[] args)
		{
			if (args == null)
				return ;
			try
			{
				// Each call replaces the earlier results rather than merging with them.
				m_options = new Hashtable();
				m_args = new java.util.Vector();
				for (int i = 0; i < args.Length; i++)
				{
					System.String a = args[i];
					if (a.StartsWith(HYPHEN))
					{
						if (a.Length > 1)
						{
							System.String name = a.Substring(1);
							// An option in the last position cannot take a value.
							if (i == (args.Length - 1))
								m_options.put(name, NULL_OBJECT);
							else
							{
								System.String arg = args[i + 1];
								// A following argument that starts with a hyphen is the next
								// option, not a value, so "-a -b" gives two valueless options.
								if (arg.StartsWith(HYPHEN))
									m_options.put(name, NULL_OBJECT);
								else
								{
									m_options.put(name, arg);
									// Skip the value just consumed so it is not also read as a
									// non-option argument.
									i++;
								}
							}
						}
						else
							m_args.addElement(a);
					}
					else
						m_args.addElement(a);
				}
			}
			catch (System.Exception e)
			{
				
			}
		}
	}
}
