// Ink primitives end in the same decorations as shape primitives: one enum serves both.
global using DecorationType = com.gardetix.shape.DecorationType;
