// Stands in for namespaces of the Xceed components that 007 imports but takes no type from (a small
// replacement written from 007's using lines): each holds one internal marker so the import resolves.
namespace Xceed.Utils { public static class NamespaceMarker { } }
namespace Xceed.Utils.Collections { public static class NamespaceMarker { } }
namespace Xceed.Utils.Data { public static class NamespaceMarker { } }
namespace Xceed.Utils.Data.ObjectModel { public static class NamespaceMarker { } }
namespace Xceed.Editors { public static class NamespaceMarker { } }
namespace Xceed.Grid.Printing { public static class NamespaceMarker { } }
namespace Xceed.Grid.DataCards { public static class NamespaceMarker { } }
namespace Xceed.Grid.Serialization { public static class NamespaceMarker { } }
