// Stand-in for the plug-in namespaces the scripts import and use nothing from.
namespace SA.Common.Pattern { internal class Placeholder { } }
namespace Funplus { internal class Placeholder { } }
namespace CyvaTec { internal class Placeholder { } }
namespace Algor { internal class Placeholder { } }
namespace Assets.FendeLinSDK { internal class Placeholder { } }
namespace dralaria { internal class Placeholder { } }
namespace RushRun { internal class Placeholder { } }
namespace App { internal class Placeholder { } }
namespace SylaviaUnityPlugin { internal class Placeholder { } }
