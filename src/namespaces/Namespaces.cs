// Namespaces that files import with `using` but take no type from. A `using` of a namespace
// that does not exist does not compile, so each holds one marker type that nothing names.
// (bririlin, bririlin.unity, bririlin.common and Assets.Scripts.data exist through their members.)

namespace bririlin.asset { internal static class NamespaceMarker {} }
namespace bririlin.lang { internal static class NamespaceMarker {} }
namespace bririlin.common.device { internal static class NamespaceMarker {} }
namespace bririlin.common.graph { internal static class NamespaceMarker {} }
namespace bririlin.common.math { internal static class NamespaceMarker {} }
namespace bririlin.common.task { internal static class NamespaceMarker {} }
namespace bririlin.csharp.util { internal static class NamespaceMarker {} }
namespace bririlin.extension { internal static class NamespaceMarker {} }
namespace bririlin.unity.device { internal static class NamespaceMarker {} }
namespace bririlin.unity.hid { internal static class NamespaceMarker {} }
namespace bririlin.unity.sound { internal static class NamespaceMarker {} }
namespace bririlin.unity.util.task { internal static class NamespaceMarker {} }
namespace java.text { internal static class NamespaceMarker {} }
namespace java.security { internal static class NamespaceMarker {} }
namespace Assets.Scripts.data.DbExchange { internal static class NamespaceMarker {} }
namespace Assets.Scripts.data.service { internal static class NamespaceMarker {} }
namespace Belmelor.DBManager { internal static class NamespaceMarker {} }
namespace Belmelor.ThirdParty { internal static class NamespaceMarker {} }
namespace game.battle { internal static class NamespaceMarker {} }
namespace app { internal static class NamespaceMarker {} }
namespace com { internal static class NamespaceMarker {} }
namespace GameFix { internal static class NamespaceMarker {} }
namespace graph { internal static class NamespaceMarker {} }
namespace menu { internal static class NamespaceMarker {} }
