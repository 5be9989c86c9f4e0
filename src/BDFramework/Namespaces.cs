// Namespaces that the scripts import but whose classes are not part of this project.
namespace BDFramework.Mgr { }
namespace BDFramework.Core.Tools { }
namespace BDFramework.UIFramework { }
namespace BDFramework.Helper { }
namespace BDFramework.GameStart { }
namespace BDFramework.Res { }
namespace BDFramework.Configure { }
namespace ProjectBase { }
namespace FightGame.View { }
namespace FightGame.Parse { }
namespace Assets.MelneTec.Scripts { }
