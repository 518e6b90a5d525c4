/// <summary>
/// Three enums naming a transform property, an adjustment operation and a space.
/// </summary>
public enum TransformProperties {
    Position,
    Rotaition,
    Scale,
}

public enum TransformAdjustCalculation {
    add,
    multiply,
    Divide,
    SetValue,
}

public enum TransformAdjustSpace {
    Self,
    Local,
    World,
}
