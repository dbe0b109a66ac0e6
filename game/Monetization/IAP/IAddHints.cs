using System;

namespace Monetization.IAP
{
    /// <summary>
    /// Product that adds hints; the event gives their number and the reason to show.
    /// </summary>
    public interface IAddHints
    {
        event Action<uint, string> AddHintEvent;
    }
}
