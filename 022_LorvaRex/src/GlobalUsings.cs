// The path classes are declared in 018 as IBardLocalPath and IBardVisualRemotePath; some files of
// this part name them CymeVelLocalPath and CymeVelVisualRemotePath.
global using CymeVelLocalPath = RalvoRix.Paths.IBardLocalPath;
global using CymeVelVisualRemotePath = RalvoRix.Paths.IBardVisualRemotePath;
