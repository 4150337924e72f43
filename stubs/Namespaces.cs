// Stand-in declarations for namespaces that src/ only names in a `using` line (DOTween, A* Pathfinding,
// the ads DLL, the vehicle add-on, Unity Purchasing, EventSystems and AI). They hold nothing. This
// file is compiled into the scripts' assembly (src/Game.csproj), since an empty namespace is only
// seen inside its own compilation.
namespace DG.Tweening { }
namespace Pathfinding { }
namespace ConsoliDLL { }
namespace VehicleAdvancedForInvector { }
namespace UnityEngine.Purchasing { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.AI { }
