// Stand-ins for outside namespaces that src names in `using` directives but takes nothing from:
// each is declared empty so that the directive resolves.
namespace BumboExtensions { }
namespace Zenletix { }
namespace Zenletix.Application.Base { }
namespace PowerTools { }
namespace SimpleJSON { }
namespace Boomlagoon.JSON { }
namespace Cinemachine { }
namespace DarkTonic.MasterAudio { }
namespace Controls { }
namespace Mewlist.MassiveClouds { }
namespace UnityStandardAssets.CrossPlatformInput { }
