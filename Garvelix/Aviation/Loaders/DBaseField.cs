namespace Garvelix.Aviation.Loaders
{
	/// <summary>
	/// A field descriptor of a dBASE attribute table: its name and its width in bytes in every row.
	/// </summary>
	internal class DBaseField
	{
		public DBaseField(string fieldName, byte fieldLength)
		{
			this.FieldName = fieldName;
			this.FieldLength = fieldLength;
		}

		public string FieldName { get; private set; }

		public byte FieldLength { get; private set; }
	}
}
