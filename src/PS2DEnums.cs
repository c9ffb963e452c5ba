/*
 * Option sets for shape settings: collider kind, direction, fill style, pivot placement and pivot
 * mode, point style, snapping target, and whether a shape is simple or Bezier. Every enum here is
 * marked Serializable and numbers its members from zero in declaration order, so the first member
 * of each is also its default value.
 */
using System;

[Serializable]
public enum PS2DColliderType
{
    None = 0,
    PolygonStatic = 1,
    PolygonDynamic = 2,
    Edge = 3,
    TopEdge = 4,
    MeshStatic = 5,
    MeshDynamic = 6,
}

[Serializable]
public enum PS2DDirection
{
    Up = 0,
    Right = 1,
    Down = 2,
    Left = 3,
}

[Serializable]
public enum PS2DFillType
{
    Color = 0,
    Gradient = 1,
    Texture = 2,
    TextureWithColor = 3,
    TextureWithGradient = 4,
    CustomMaterial = 5,
    None = 6,
}

[Serializable]
public enum PS2DPivotPosition
{
    Center = 0,
    Top = 1,
    Right = 2,
    Bottom = 3,
    Left = 4,
}

[Serializable]
public enum PS2DPivotType
{
    Manual = 0,
    Auto = 1,
}

[Serializable]
public enum PS2DPointType
{
    None = 0,
    Sharp = 1,
    Rounded = 2,
}

[Serializable]
public enum PS2DSnapType
{
    Points = 0,
    WorldGrid = 1,
    LocalGrid = 2,
}

[Serializable]
public enum PS2DType
{
    Simple = 0,
    Bezier = 1,
}
