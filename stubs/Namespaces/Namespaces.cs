// Stand-in for namespaces the scripts name in a `using` only; a namespace needs a type to exist.
namespace CodeStage.AntiCheat.ObscuredTypes { static class Placeholder { } }
namespace AesLib { static class Placeholder { } }
namespace PxWXServices { static class Placeholder { } }
namespace ControllerValue { static class Placeholder { } }
