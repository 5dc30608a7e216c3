// Empty stand-ins for namespaces that src/ names in a using and takes nothing from.
namespace DG.Tweening { }
namespace UnityEngine.Networking { }
namespace UnityEngine.EventSystems { }
namespace GooglePlayGames.BasicApi { }
