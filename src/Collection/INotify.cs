/*
 * Lets items raise change events typed by NotifyableList's property-changed delegate.
 */
namespace OpenPowerPoint.Collection
{
    public interface INotify
    {
        event NotifyableList<INotify>.PropertyChangedDelegate PropertyChanged;
    }
}
