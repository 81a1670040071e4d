// The start: does the host app's part (the platform stand-in, the application with its navigation
// page, the container from GuideContainerBuilder), opens the apps screen and prints the screen on
// top; each argument is then a tap on the visible element with that text.
using System;
using Microsoft.Extensions.DependencyInjection;
using Plataforma.XamarinForms;
using Solribex.Maquina.Controladores.Guide.Core.ViewModel.Principal;
using Solribex.Maquina.Controladores.Guide.InversaoDependencia;
using Solribex.Presentation.View;
using Xamarin.Forms;

var contexto = ServicosDePlataforma.Iniciar();
Application.Current = new Application { MainPage = new NavigationPage(new ContentPage { Title = "Host" }) };
var servicos = new GuideContainerBuilder().Build();
var execucao = servicos.GetRequiredService<NavigationController>().NavigateAsync<TelaAplicativosViewModel>();
contexto.Processar();
Console.Write(Tela.Imprimir(Tela.Topo));
foreach (var toque in args)
{
    Console.WriteLine($"-- toque: {toque}");
    if (!Tela.Tocar(Tela.Topo, toque))
    {
        Console.WriteLine($"Nada visível com o texto \"{toque}\".");
        return 1;
    }
    contexto.Processar();
    if (execucao.IsCompleted)
    {
        Console.WriteLine("== fim");
        return 0;
    }
    Console.Write(Tela.Imprimir(Tela.Topo));
}
return 0;
