// Stand-in for the Prime31 plug-ins: the namespace that TestBullMover.cs names with `using P31;`.
namespace P31
{
}
