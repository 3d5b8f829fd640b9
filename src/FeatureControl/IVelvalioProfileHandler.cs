namespace FeatureControl
{
    /// <summary>
    /// Called with only the profile sections that were applied.
    /// </summary>
    public delegate void PropertiesChangedDelegate(FeaturePropertyAggregation Profile);

    /// <summary>
    /// Reads and writes the service's live profiles. FeaturePropertySet applies only the sections
    /// present in the argument.
    /// </summary>
    public interface IVelvalioProfileHandler
    {
        FeaturePropertyAggregation FeaturePropertyGet();
        void FeaturePropertySet(FeaturePropertyAggregation Profile);
        void RegisterPropertyChanged(PropertiesChangedDelegate Delegate);
    }
}
