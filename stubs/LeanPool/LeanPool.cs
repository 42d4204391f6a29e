// Stand-in for Lean.Pool: the game only names its namespace (LogicCollision.cs), so it holds one empty type.
namespace Lean.Pool
{
    public static class LeanPool
    {
    }
}
