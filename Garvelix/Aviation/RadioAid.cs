using Garvelix.Mapping;

namespace Garvelix.Aviation
{
	/// <summary>A radio navigation aid (VOR, DME, NDB).</summary>
	public class RadioAid : SpotEntity
	{
		readonly string location;
		readonly string identifier;

		public RadioAid(string location, string identifier, EarthPosition position) : base(position)
		{
			this.location = location;
			this.identifier = identifier;
		}

		/// <summary>The place the aid is named after.</summary>
		public string Location => this.location;

		public string Identifier => this.identifier;

		public override string Name => this.location;

		public RadioAidType Type { get; set; }

		/// <summary>The frequency in MHz (an NDB's kHz divided by 1000).</summary>
		public double Frequency { get; set; }

		public string FriendlyType
		{
			get
			{
				switch(Type)
				{
					case RadioAidType.VorDme: return "VOR/DME";
					case RadioAidType.Dme: return "DME";
					case RadioAidType.Ndb: return "NDB";
					default: return "VOR";
				}
			}
		}
	}
}
