using System;
using System.Reflection;
using System.Runtime.InteropServices;


// Les informations générales relatives à un assembly dépendent de
// l'ensemble d'attributs suivant. Changez les valeurs de ces attributs pour modifier les informations
// associées à un assembly.

// Vérifiez les valeurs des attributs de l'assembly

[assembly: AssemblyTitle("GSM_Interface_Boost")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("GSM_Interface_Boost")]
[assembly: AssemblyCopyright("Copyright ©  2022")]
[assembly: AssemblyTrademark("")]
[assembly: ComVisible(false)]

//Le GUID suivant concerne l'ID de la typelib si ce projet est exposé à COM
[assembly: Guid("bea725ca-137c-4d6d-8f86-ece8b7b85dcd")]

// Les informations de version pour un assembly se composent des quatre valeurs suivantes :
//
//      Version principale
//      Version secondaire 
//      Numéro de build
//      Révision
//

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
