// The host's part: loads a module's assembly with edge-js and calls its Startup.Invoke.
// npm start -- KsnetKSCAT '<json>'   or   npm start -- SerialPrint '<json>'
const path = require('path');
const edge = require('edge-js');

const modules = ['KsnetKSCAT', 'SerialPrint'];

function load(name) {
  return edge.func({
    assemblyFile: path.join(__dirname, name, 'bin', 'Release', 'net48', name + '.dll'),
    typeName: name + '.Startup',
    methodName: 'Invoke',
  });
}

if (require.main === module) {
  const [name, json] = process.argv.slice(2);
  if (!modules.includes(name)) {
    console.error('usage: npm start -- KsnetKSCAT|SerialPrint \'<json>\'');
    process.exit(2);
  }
  const input = JSON.parse(json);
  // The app hands the printer bytes, so each job string becomes a Buffer.
  if (name === 'SerialPrint') input.jobs = input.jobs.map((job) => Buffer.from(job));
  console.log(JSON.stringify(load(name)(input, true)));
}

module.exports = { load };
