using Garvelix.Mapping;

namespace Garvelix.PelroZo.Validation
{
	/// <summary>
	/// The kind of a validation finding. Errors sort before warnings.
	/// </summary>
	internal enum SopMessageType
	{
		Error,
		Warning,
	}

	/// <summary>
	/// Where validation runs: the amendments tool checking transcribed files, or production data.
	/// </summary>
	internal enum ValidationEnvironment
	{
		AmendmentsTool,
		Production,
	}

	/// <summary>
	/// One finding of the standard-operating-procedure checks: a rule code, what is wrong, how to
	/// put it right and the entity it concerns. Only Type and Message are set for a file that
	/// could not be read.
	/// </summary>
	internal class SopMessage
	{
		public SopMessageType Type { get; set; }

		public string Code { get; set; }

		public string Message { get; set; }

		public string Resolution { get; set; }

		public Entity Entity { get; set; }

		public static SopMessage Error(string code, string message, string resolution, Entity entity)
		{
			return new SopMessage() { Type = SopMessageType.Error, Code = code, Message = message, Resolution = resolution, Entity = entity };
		}

		public static SopMessage Warning(string code, string message, string resolution, Entity entity)
		{
			return new SopMessage() { Type = SopMessageType.Warning, Code = code, Message = message, Resolution = resolution, Entity = entity };
		}
	}
}
