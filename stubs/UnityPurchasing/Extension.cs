// Stand-in for Unity IAP (Unity's billing service): the extension points the game names.

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public interface IStoreExtension
    {
    }
}
