namespace IDRSNET
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Native colour layout: one byte each for red, green and blue, in this order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct IDRS_COLOR
	{
		public byte ucRed;
		public byte ucGreen;
		public byte ucBlue;
	}
}
