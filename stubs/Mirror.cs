// Stand-in for the Mirror networking library: only the message buffers that the snake message uses.
namespace Mirror
{
	using System.IO;

	public interface NetworkMessage
	{
	}

	public class NetworkWriter : MemoryStream
	{
		public void WriteSByte(sbyte value) => WriteByte((byte)value);
	}

	/// <summary>
	/// Reading past the end throws EndOfStreamException.
	/// </summary>
	public class NetworkReader : BinaryReader
	{
		public NetworkReader(byte[] bytes) : base(new MemoryStream(bytes))
		{
		}
	}
}
