namespace YvVO9ZVj21RcxGvB9QL
{
    /// <summary>
    /// Hidden name kept as it stands; a struct, since LayoutUnion places it at a fixed offset.
    /// </summary>
    internal struct JskJAfVeokvxZ3EhEv9
    {
    }
}
