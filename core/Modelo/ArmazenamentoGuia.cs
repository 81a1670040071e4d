using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Solribex.Mathematics.Model.TimeDate;

namespace Solribex.Maquina.Controladores.Guide.Core.Modelo
{
    /// <summary>
    /// The data folder: GUIA_DADOS, or the Dados folder beside the program.
    /// </summary>
    public class ArmazenamentoGuia
    {
        public const string VariavelPasta = "GUIA_DADOS";
        public const string ArquivoConfiguracao = "configuracao.json";
        public const string ArquivoGuia = "guia.json";
        private static readonly JsonSerializerOptions opcoes = new JsonSerializerOptions { WriteIndented = true };

        public string Pasta => Environment.GetEnvironmentVariable(VariavelPasta) is { Length: > 0 } pasta ? pasta : Path.Combine(AppContext.BaseDirectory, "Dados");

        public T Ler<T>(string arquivo) where T : new()
        {
            var caminho = Path.Combine(Pasta, arquivo);
            return File.Exists(caminho) ? JsonSerializer.Deserialize<T>(File.ReadAllText(caminho), opcoes) : new T();
        }

        public void Gravar<T>(string arquivo, T valor)
        {
            Directory.CreateDirectory(Pasta);
            File.WriteAllText(Path.Combine(Pasta, arquivo), JsonSerializer.Serialize(valor, opcoes));
        }

        /// <summary>
        /// A port named by a path relative to the data folder, where such a file exists there.
        /// </summary>
        public string CaminhoPorta(string porta)
        {
            var caminho = string.IsNullOrEmpty(porta) || Path.IsPathRooted(porta) ? null : Path.Combine(Pasta, porta);
            return caminho != null && File.Exists(caminho) ? caminho : porta;
        }
    }

    public class ConfiguracaoGps
    {
        public string PortaSerial { get; set; }
        public int Baudrate { get; set; } = 9600;
        public string TipoAntena { get; set; }
    }

    public class ParametrosVeiculo
    {
        /// <summary>Distance between guide lines, in metres.</summary>
        public double DistanciaEntreLinhas { get; set; }

        /// <summary>Distance from the line at which the guide asks to realign, in metres.</summary>
        public double DistanciaDeRealinhamento { get; set; }
    }

    /// <summary>
    /// configuracao.json: the GPS settings and the vehicle's parameters.
    /// </summary>
    public class ArquivoConfiguracao
    {
        public ConfiguracaoGps Gps { get; set; } = new ConfiguracaoGps();
        public ParametrosVeiculo Veiculo { get; set; } = new ParametrosVeiculo();
    }

    public record IdentidadeSafra(Year AnoSafra);

    public record IdentidadeTrabalho(IdentidadeSafra IdentidadeSafra);

    public class Trabalho
    {
        public string Nome { get; set; }
        public int AnoSafra { get; set; }

        /// <summary>The work's contour: [latitude, longitude] points in degrees.</summary>
        public List<double[]> Contorno { get; set; } = new List<double[]>();

        [JsonIgnore]
        public IdentidadeTrabalho Identidade => new IdentidadeTrabalho(new IdentidadeSafra(new Year(AnoSafra)));
    }

    /// <summary>
    /// guia.json: the guide's lines by kind, and the selected work.
    /// </summary>
    public class ArquivoGuia
    {
        public List<string> LinhasAB { get; set; } = new List<string>();
        public List<string> LinhasCurva { get; set; } = new List<string>();
        public List<string> LinhasReta { get; set; } = new List<string>();
        public Trabalho Trabalho { get; set; } = new Trabalho();
    }
}
