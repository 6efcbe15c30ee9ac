namespace com.elrevia.tormelin.gui
{
	public class Program
	{
		[System.STAThread]
		public static void Main(System.String[] args)
		{
			System.Windows.Forms.Application.Run(new TestMain(args));
		}
	}
}
