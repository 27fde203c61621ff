// The game's namespaces that only its using lines name.
namespace EscapeEngine.GameLogic
{
}

namespace EscapeEngine.Utils
{
}

namespace Utils
{
}
