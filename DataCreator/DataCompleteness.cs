namespace DataCreator
{
    /// <summary>
    /// How complete one part of an airfield's data is, from nothing to everything expected.
    /// </summary>
    internal enum DataCompleteness
    {
        Missing,

        Basic,

        Complete
    }
}
