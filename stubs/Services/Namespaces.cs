// Placeholders for plug-in namespaces that the game's scripts name only in `using` lines (the plug-ins are not here).
// A namespace exists in another assembly only through a type in it, so each holds one internal, unused type.
// Soomla and Unibill exist through their child namespaces below; Facebook through the SDK stand-in (Facebook.cs).
namespace Kontagent { internal static class Placeholder { } }
namespace Soomla.Highway { internal static class Placeholder { } }
namespace Facebook.MiniJSON { internal static class Placeholder { } }
namespace TeamUtility.IO { internal static class Placeholder { } }
namespace cakeslice { internal static class Placeholder { } }
namespace UnityEngine.UI { internal static class Placeholder { } }
namespace UnityEngine.Events { internal static class Placeholder { } }
namespace Unibill.Impl { internal static class Placeholder { } }
