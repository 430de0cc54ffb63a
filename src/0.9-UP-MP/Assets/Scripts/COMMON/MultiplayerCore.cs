// The namespace that ROLDragHandler and ROLItemDataHandler import; nothing they use is declared in it.
namespace MultiplayerCore
{
}
