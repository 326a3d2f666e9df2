namespace Garvelix.Mapping
{
    /// <summary>
    /// Defines the various types of formatting available for entity information.
    /// </summary>
    public enum EntityInformationFormattingType
    {
        /// <summary>
        /// An entity name only should be used.
        /// </summary>
        NameOnly,

        /// <summary>
        /// A single line should be used
        /// </summary>
        SingleLine,

        /// <summary>
        /// Multiple lines should be used where applicable.
        /// </summary>
        MultipleLine,
    }

    /// <summary>
    /// In addition to having a name, an object with this interface can expose additional information through the ToString method.
    /// For some purposes, an object instance can expose different levels of expanded information.
    /// </summary>
    public interface IDescriptiveEntity
    {
        /// <summary>
        /// Reports a string with additional information than the object name.
        /// </summary>
        /// <param name="formatting">The formatting to use when generating the information.</param>
        /// <param name="serviceProvider">
        /// An IServiceProvider compliant components that can be used to retrieve additional information related to the required information.
        /// </param>
        string ToString(EntityInformationFormattingType formatting, object serviceProvider);
    }
}
