// Stand-in for the P31RestKit plug-in: Pray.cs imports its namespace and calls nothing of it.
namespace P31RestKit
{
}
