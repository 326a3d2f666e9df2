namespace Garvelix.Mapping
{
    /// <summary>
    /// Lets an entity give text at a chosen level of detail.
    /// </summary>
    public interface IDescriptiveEntity
    {
        /// <summary>
        /// Returns a string that represents the Entity in the requested format.
        /// </summary>
        /// <param name="formatting">The format of the string.</param>
        /// <param name="serviceProvider">The service provider where the entity resides.</param>
        /// <returns>A string that represents the current object in the required format.</returns>
        string ToString(EntityInformationFormattingType formatting, object serviceProvider);
    }
}
