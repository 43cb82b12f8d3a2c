// The project's own namespace imported by BaseBallDragging.cs, AlleySelection.cs and AlleyPerformance.cs; it holds nothing they use.
namespace AlleyCat {}
